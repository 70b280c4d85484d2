using System;
using System.Collections.Generic;
using DraneTro.Async;
using DraneTro.Logging;
using GoogleMobileAds.Api;
using UnityEngine;

namespace DraneTro.Advertisements.Providers
{
	public class AdmobAdvertisementProviderV2 : IAdvertisementProvider
	{
		readonly string _appId;
		readonly AdMobSettings _settings;
		readonly Interstitial _interstitial;
		readonly Rewarded _rewarded;
		readonly Banner _banner;
		bool _initialized;

		public string Name => "admob";

		public AdmobAdvertisementProviderV2(string appId, AdMobSettings settings)
		{
			_appId = appId;
			_settings = settings;

			_interstitial = new Interstitial(settings, _mediators);
			_rewarded = new Rewarded(settings, _mediators);
			_banner = new Banner(settings, _mediators);
		}

		public Future Initialize() =>
			Future.Run(() =>
			{
				if (_initialized) throw new InvalidOperationException("AdmobAdvertisementProvider.Initialize(...): must be called only once");
				_initialized = true;
				MobileAds.Initialize(_appId);
				InitializeMediators();
				_log.DebugFormat("Initialized: appId={0}, testMode={1}", _appId, _settings.TestMode);
			});

		public Future ShowBanner(string placement) =>
			Future.Run(() =>
			{
				if (!_initialized) throw new AdNotAvailableException("Banner", placement, AdNotAvailableReason.Initialization);
				_log.DebugFormat("ShowBanner: placement={0}", placement);
				return _banner.Show(placement);
			});

		public Future HideBanner(BannerHideOptions options) =>
			Future.Run(() =>
			{
				if (!_initialized) return Future.Value();
				_log.DebugFormat("HideBanner: options={0}", options);
				return _banner.Hide(options);
			});

		public Future ShowRewarded(string placement) =>
			Future.Run(() =>
			{
				if (!_initialized) throw new AdNotAvailableException("Rewarded", placement, AdNotAvailableReason.Initialization);
				_log.DebugFormat("ShowRewarded: placement={0}", placement);
				return _rewarded.Show(placement);
			});

		public Future ShowInterstitial(string placement) =>
			Future.Run(() =>
			{
				if (!_initialized) throw new AdNotAvailableException("Interstitial", placement, AdNotAvailableReason.Initialization);
				_log.DebugFormat("ShowInterstitial: placement={0}", placement);
				return _interstitial.Show(placement);
			});

		void InitializeMediators()
		{
			_mediators.Add(new Mediators.VungleAdMobMediator());
			_mediators.Add(new Mediators.MoPubAdMobMediator());
		}

		readonly List<IAdMobMediator> _mediators = new List<IAdMobMediator>();

		static string GetPlatformDependant(AdMobSettings settings, string release, string testAndroid, string testIos)
		{
			if (!settings.TestMode)
				return release;
#if UNITY_ANDROID
			return testAndroid;
#elif UNITY_IOS || UNITY_IPHONE
			return testIos;
#else
			throw new NotSupportedException();
#endif
		}

		readonly ILog _log = LogManager.GetLogger(typeof(AdmobAdvertisementProviderV2));

		class Rewarded : StateMachine<AdState, AdTrigger>
		{
			readonly AdMobSettings _settings;
			readonly List<IAdMobMediator> _mediators;
			readonly RewardBasedVideoAd _ad;

			public Rewarded(AdMobSettings settings, List<IAdMobMediator> mediators) : base(LogManager.GetLogger(typeof(Rewarded)), AdState.Idle)
			{
				_settings = settings;
				_mediators = mediators;

				_ad = RewardBasedVideoAd.Instance;

				_ad.OnAdLoaded += OnAdLoaded;
				_ad.OnAdFailedToLoad += OnAdFailedToLoad;
				_ad.OnAdRewarded += OnAdFinished;
				_ad.OnAdClosed += OnAdClosed;

				On(AdTrigger.CacheRequested).At(AdState.Idle, () =>
				{
					_currentUnitIndex = 0;
					ClearTimer(ref _cacheTimer);
					LoadRewarded();
					return AdState.Caching;
				});

				On(AdTrigger.ShowRequested)
					.At(AdState.Idle, () =>
					{
						_currentUnitIndex = 0;
						ClearTimer(ref _cacheTimer);
						LoadRewarded();
						StartTimer(ref _loadTimeout, _settings.RewardedMaxWaitTime, AdTrigger.WaitTimeExceed);
						return AdState.Loading;
					})
					.At(AdState.Caching, () =>
					{
						StartTimer(ref _loadTimeout, _settings.RewardedMaxWaitTime, AdTrigger.WaitTimeExceed);
						return AdState.Loading;
					})
					.At(AdState.Cached, () =>
					{
						_ad.Show();
						return AdState.Shown;
					});

				On(AdTrigger.WaitTimeExceed)
					.At(AdState.Loading, () =>
					{
						ClearTimer(ref _loadTimeout);
						_completer?.CompleteException(new AdNotAvailableException("Rewarded", _placement, AdNotAvailableReason.LoadTimeout));
						_completer = null;
						return AdState.Caching;
					});

				On(AdTrigger.LoadCompleted)
					.At(AdState.Caching, () => AdState.Cached)
					.At(AdState.Loading, () =>
					{
						ClearTimer(ref _loadTimeout);
						_ad.Show();
						return AdState.Shown;
					});

				On(AdTrigger.Closed)
					.At(AdState.Shown, () =>
					{
						_currentUnitIndex = 0;
						_completer?.CompleteException(new AdCanceledException());
						_completer = null;
						StartTimer(ref _cacheTimer, _settings.RewardedCachingDelay, AdTrigger.CacheRequested);
						return AdState.Idle;
					});

				On(AdTrigger.Finished)
					.At(AdState.Shown, () =>
					{
						_completer?.Complete();
						_completer = null;
						return AdState.Shown;
					});

				On(AdTrigger.FailedToLoad)
					.At(AdState.Caching, () =>
					{
						_currentUnitIndex++;
						if (_currentUnitIndex < _settings.RewardedUnitIds.Length)
						{
							LoadRewarded();
							return AdState.Caching;
						}
						else
						{
							return AdState.Idle;
						}
					})
					.At(AdState.Loading, () =>
					{
						_currentUnitIndex++;
						if (_currentUnitIndex < _settings.RewardedUnitIds.Length)
						{
							LoadRewarded();
							return AdState.Loading;
						}
						else
						{
							ClearTimer(ref _loadTimeout);
							_completer?.CompleteException(new AdNotAvailableException("Rewarded", _placement, AdNotAvailableReason.NoFills, _lastErrorMessage));
							_completer = null;
							return AdState.Idle;
						}
					});

				StartTimer(ref _cacheTimer, _settings.RewardedCachingFirstDelay, AdTrigger.CacheRequested);
			}

			public Future Show(string placement)
			{
				return Future.Run(() =>
				{
					if (!CanTrigger(AdTrigger.ShowRequested))
						throw new AdNotAvailableException("Rewarded", placement, AdNotAvailableReason.Initialization);
					_placement = placement;
					_completer = new Completer();

					if (!Trigger(AdTrigger.ShowRequested))
					{
						_completer.CompleteException(new AdNotAvailableException("Rewarded", placement, AdNotAvailableReason.Initialization));
					}

					return _completer.future;
				});
			}

			void LoadRewarded()
			{
				var adUnitId = GetPlatformDependant(_settings, _settings.RewardedUnitIds[_currentUnitIndex],
					"ca-app-pub-3940256099942544/5224354917", "ca-app-pub-3940256099942544/1712485313");
				var builder = new AdRequest.Builder();
				_mediators.ForEach(x => x.RegisterRewardedMediator(builder));
				var request = builder.Build();
				_ad.LoadAd(request, adUnitId);
			}
			void OnAdFinished(object sender, Reward e) => Timer.Run(() => Trigger(AdTrigger.Finished));
			void OnAdLoaded(object sender, EventArgs e) => Timer.Run(() => Trigger(AdTrigger.LoadCompleted));
			void OnAdClosed(object sender, EventArgs e) => Timer.Run(() => Trigger(AdTrigger.Closed));
			void OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
			{
				_lastErrorMessage = e.Message;
				Timer.Run(() => Trigger(AdTrigger.FailedToLoad));
			}

			Completer _completer;
			Timer _loadTimeout;
			Timer _cacheTimer;
			string _placement;
			int _currentUnitIndex;
			string _lastErrorMessage = "undefined";
		}

		class Interstitial : StateMachine<AdState, AdTrigger>
		{
			readonly AdMobSettings _settings;
			readonly List<IAdMobMediator> _mediators;
			InterstitialAd _ad;

			public Interstitial(AdMobSettings settings, List<IAdMobMediator> mediators) : base(LogManager.GetLogger(typeof(Interstitial)), AdState.Idle)
			{
				_settings = settings;
				_mediators = mediators;

				On(AdTrigger.CacheRequested)
					.At(AdState.Idle, () =>
					{
						ClearTimer(ref _cacheTimer);
						LoadInterstitial();
						return AdState.Caching;
					});
				On(AdTrigger.ShowRequested)
					.At(AdState.Idle, () =>
					{
						ClearTimer(ref _cacheTimer);
						LoadInterstitial();
						StartTimer(ref _loadTimeout, _settings.InterstitialMaxWaitTime, AdTrigger.WaitTimeExceed);
						return AdState.Loading;
					})
					.At(AdState.Caching, () =>
					{
						StartTimer(ref _loadTimeout, _settings.InterstitialMaxWaitTime, AdTrigger.WaitTimeExceed);
						return AdState.Loading;
					})
					.At(AdState.Cached, () =>
					{
						_ad.Show();
						return AdState.Shown;
					});

				On(AdTrigger.WaitTimeExceed)
					.At(AdState.Loading, () =>
					{
						ClearTimer(ref _loadTimeout);
						_completer?.CompleteException(new AdNotAvailableException("Interstitial", _placement, AdNotAvailableReason.LoadTimeout));
						_completer = null;
						return AdState.Caching;
					});

				On(AdTrigger.LoadCompleted)
					.At(AdState.Caching, () => AdState.Cached)
					.At(AdState.Loading, () =>
					{
						ClearTimer(ref _loadTimeout);
						_ad.Show();
						return AdState.Shown;
					});

				On(AdTrigger.Closed)
					.At(AdState.Shown, () =>
					{
						DestroyInterstitial();
						_completer?.Complete();
						_completer = null;
						StartTimer(ref _cacheTimer, _settings.InterstitialCachingDelay, AdTrigger.CacheRequested);
						return AdState.Idle;
					});

				On(AdTrigger.FailedToLoad)
					.At(AdState.Caching, () =>
					{
						DestroyInterstitial();
						StartTimer(ref _cacheTimer, _settings.InterstitialCachingRetryDelay, AdTrigger.CacheRequested);
						return AdState.Idle;
					})
					.At(AdState.Loading, () =>
					{
						ClearTimer(ref _loadTimeout);
						DestroyInterstitial();
						_completer?.CompleteException(new AdNotAvailableException("Interstitial", _placement, AdNotAvailableReason.NoFills, _lastErrorMessage));
						_completer = null;
						StartTimer(ref _cacheTimer, _settings.InterstitialCachingRetryDelay, AdTrigger.CacheRequested);
						return AdState.Idle;
					});

				StartTimer(ref _cacheTimer, _settings.InterstitialCachingFirstDelay, AdTrigger.CacheRequested);
			}

			public Future Show(string placement)
			{
				return Future.Run(() =>
				{
					if (!CanTrigger(AdTrigger.ShowRequested))
						throw new AdNotAvailableException("Interstitial", placement, AdNotAvailableReason.Initialization);
					_placement = placement;
					_completer = new Completer();

					if (!Trigger(AdTrigger.ShowRequested))
					{
						_completer.CompleteException(new AdNotAvailableException("Interstitial", placement, AdNotAvailableReason.Initialization));
					}

					return _completer.future;
				});
			}

			void LoadInterstitial()
			{
				if (_ad != null)
					return;

				var adUnitId = GetPlatformDependant(_settings, _settings.InterstitialUnitId,
					"ca-app-pub-3940256099942544/1033173712", "ca-app-pub-3940256099942544/4411468910");

				_ad = new InterstitialAd(adUnitId);
				_ad.OnAdFailedToLoad += OnAdFailedToLoad;
				_ad.OnAdClosed += OnAdClosed;
				_ad.OnAdLoaded += OnAdLoaded;

				var builder = new AdRequest.Builder();
				_mediators.ForEach(x => x.RegisterInterstitialMediator(builder));
				var request = builder.Build();
				_ad.LoadAd(request);
			}
			void DestroyInterstitial()
			{
				if (_ad == null)
					return;

				_ad.OnAdFailedToLoad -= OnAdFailedToLoad;
				_ad.OnAdClosed -= OnAdClosed;
				_ad.OnAdLoaded -= OnAdLoaded;

				_ad.Destroy();
				_ad = null;
			}

			void OnAdLoaded(object sender, EventArgs e) => Timer.Run(() => Trigger(AdTrigger.LoadCompleted));
			void OnAdClosed(object sender, EventArgs e) => Timer.Run(() => Trigger(AdTrigger.Closed));
			void OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
			{
				_lastErrorMessage = e.Message;
				Timer.Run(() => Trigger(AdTrigger.FailedToLoad));
			}

			Completer _completer;
			Timer _loadTimeout;
			Timer _cacheTimer;
			string _placement;
			string _lastErrorMessage = "undefined";
		}

		class Banner
		{
			readonly AdMobSettings _settings;
			readonly List<IAdMobMediator> _mediators;
			BannerView _bannerView;

			public Banner(AdMobSettings settings, List<IAdMobMediator> mediators)
			{
				_settings = settings;
				_mediators = mediators;
			}

			public Future Show(string placement)
			{
				return Future.Run(() =>
				{
					if (_bannerView == null)
					{
						var adUnitId = GetPlatformDependant(_settings, _settings.BannerUnitId,
							"ca-app-pub-3940256099942544/6300978111", "ca-app-pub-3940256099942544/2934735716");
						_bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Top);

						var builder = new AdRequest.Builder();
						_mediators.ForEach(x => x.RegisterBannerMediator(builder));
						_bannerView.LoadAd(builder.Build());
					}

					_bannerView.Show();
				});
			}

			public Future Hide(BannerHideOptions options)
			{
				return Future.Run(() =>
				{
					if (_bannerView == null)
						return;

					if ((options & BannerHideOptions.DontDestroy) == 0)
					{
						_bannerView.Destroy();
						_bannerView = null;
					}
					else
					{
						_bannerView.Hide();
					}
				});
			}
		}

		enum AdState
		{
			Idle,
			Caching,
			Cached,
			Loading,
			Shown,
		}

		enum AdTrigger
		{
			CacheRequested,
			ShowRequested,
			LoadCompleted,
			FailedToLoad,
			Closed,
			Finished,
			WaitTimeExceed,
		}
	}
}
