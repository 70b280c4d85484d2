using System;
using System.Linq;
using DraneTro.Async;
using DraneTro.Logging;

namespace DraneTro.Advertisements
{
	/// <summary>
	/// The game's one door to ads. A request asks the providers in the order given to Initialize
	/// and stops at the first one that does not answer AdNotAvailableException; each request ends
	/// with AdRequestProcessed. Interstitial and rewarded shows run the pre-hook before and the
	/// post-hook after (also on failure); a rewarded ad that no provider had runs the no-fill hook
	/// and then ends as AdCanceledException, the hook having told the player. Another failure
	/// (e.g. AdCanceledException from a closed rewarded ad) ends the request and passes on.
	/// </summary>
	public static class Advertisement
	{
		private const string BANNER = "Banner";
		private const string INTERSTITIAL = "Interstitial";
		private const string REWARDED = "Rewarded";

		private static readonly ILog m_log = LogManager.GetLogger(typeof(Advertisement));

		private static IAdvertisementProvider[] m_providers = new IAdvertisementProvider[0];

		private static Func<Future> m_preInterstitialHook;
		private static Func<Future> m_postInterstitialHook;
		private static Func<Future> m_preRewardedHook;
		private static Func<Future> m_postRewardedHook;
		private static Func<Future> m_noFillRewardedHook;

		public static event Action<AdRequestStats> AdRequestProcessed;

		/// <summary>
		/// Replaces the providers and initializes each; a provider that fails is logged and kept,
		/// and then answers its requests as not available.
		/// </summary>
		public static Future Initialize(IAdvertisementProvider[] providers)
		{
			m_providers = providers;
			return Future.All(m_providers
				.Select(p => p.Initialize().Catch(ex => m_log.WarnFormat("{0}: initialization failed: {1}", p.Name, ex.Message)))
				.ToArray());
		}

		public static void SetPreInterstitialHook(Func<Future> hook) { m_preInterstitialHook = hook; }
		public static void SetPostInterstitialHook(Func<Future> hook) { m_postInterstitialHook = hook; }
		public static void SetPreRewardedHook(Func<Future> hook) { m_preRewardedHook = hook; }
		public static void SetPostRewardedHook(Func<Future> hook) { m_postRewardedHook = hook; }
		public static void SetNoFillRewardedHook(Func<Future> hook) { m_noFillRewardedHook = hook; }

		public static Future ShowBanner(string placement)
		{
			return Request(BANNER, placement, p => p.ShowBanner(placement));
		}

		/// <summary>
		/// Destroys the banner of every provider.
		/// </summary>
		public static Future HideBanner()
		{
			return Future.All(m_providers.Select(p => p.HideBanner(BannerHideOptions.None)).ToArray());
		}

		public static Future ShowInterstitial(string placement)
		{
			return Show(INTERSTITIAL, placement, m_preInterstitialHook, m_postInterstitialHook, null, p => p.ShowInterstitial(placement));
		}

		public static Future ShowRewarded(string placement)
		{
			return Show(REWARDED, placement, m_preRewardedHook, m_postRewardedHook, m_noFillRewardedHook, p => p.ShowRewarded(placement));
		}

		private static Future Show(string adType, string placement, Func<Future> preHook, Func<Future> postHook, Func<Future> noFillHook, Func<IAdvertisementProvider, Future> show)
		{
			Exception error = null;
			return Future.Value()
				.Then(() => RunHook(preHook))
				.Then(() => Request(adType, placement, show))
				.Catch(ex => { error = ex; })
				.Then(() => RunHook(postHook))
				.Then(() =>
				{
					if (error == null)
						return Future.Value();
					if (error is AdNotAvailableException && noFillHook != null)
						return noFillHook().Then(() => Future.Error(new AdCanceledException()));
					return Future.Error(error);
				});
		}

		private static Future RunHook(Func<Future> hook)
		{
			return hook == null ? Future.Value() : hook();
		}

		/// <summary>
		/// Asks the providers in turn; fails with the last AdNotAvailableException when none had
		/// an ad (a plain one when there are no providers).
		/// </summary>
		private static Future Request(string adType, string placement, Func<IAdvertisementProvider, Future> show)
		{
			var completer = new Completer();
			TryProvider(0, new AdRequestStats(adType, placement), show, completer, null);
			return completer.future;
		}

		private static void TryProvider(int index, AdRequestStats stats, Func<IAdvertisementProvider, Future> show, Completer completer, AdNotAvailableException lastError)
		{
			if (index == m_providers.Length)
			{
				completer.CompleteException(lastError ?? new AdNotAvailableException(stats.AdType, stats.Placement, AdNotAvailableReason.Initialization));
				Processed(stats);
				return;
			}

			var provider = m_providers[index];
			Exception error = null;
			Future.Run(() => show(provider))
				.Catch(ex => { error = ex; })
				.Then(() =>
				{
					var notAvailable = error as AdNotAvailableException;
					if (notAvailable != null)
					{
						stats.Add(provider, notAvailable.Reason, notAvailable.LastError ?? notAvailable.Message);
						TryProvider(index + 1, stats, show, completer, notAvailable);
						return;
					}

					stats.Add(provider, AdNotAvailableReason.None, error == null ? null : error.Message);
					if (error == null)
						completer.Complete();
					else
						completer.CompleteException(error);
					Processed(stats);
				});
		}

		private static void Processed(AdRequestStats stats)
		{
			m_log.DebugFormat("{0} '{1}': {2}", stats.AdType, stats.Placement,
				string.Join(", ", stats.Requests.Select(r => r.Provider.Name + "=" + r.Result)));
			if (AdRequestProcessed != null) AdRequestProcessed(stats);
		}
	}
}
