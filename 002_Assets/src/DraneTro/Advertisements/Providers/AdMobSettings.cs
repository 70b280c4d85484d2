/*
 * Holds AdMob configuration as settable properties: banner, interstitial and rewarded unit ids, a
 * test-mode flag, and interstitial and rewarded timing values.
 */
using System;

namespace DraneTro.Advertisements.Providers
{
	public class AdMobSettings
	{
		public string BannerUnitId { get; set; }
		public string InterstitialUnitId { get; set; }
		/// <summary>
		/// Rewarded ads take an array of unit ids rather than one, and it starts out null.
		/// </summary>
		public string[] RewardedUnitIds { get; set; }

		public bool TestMode { get; set; }

		/// <summary>
		/// Each timing value starts at a fixed number of seconds but is nullable, so callers can
		/// also assign null.
		/// </summary>
		public TimeSpan? InterstitialCachingFirstDelay { get; set; } = TimeSpan.FromSeconds(10);
		public TimeSpan? InterstitialCachingRetryDelay { get; set; } = TimeSpan.FromSeconds(30);
		public TimeSpan? InterstitialCachingDelay { get; set; } = TimeSpan.FromSeconds(30);
		public TimeSpan? InterstitialMaxWaitTime { get; set; } = TimeSpan.FromSeconds(5);

		public TimeSpan? RewardedCachingFirstDelay { get; set; } = TimeSpan.FromSeconds(5);
		public TimeSpan? RewardedCachingDelay { get; set; } = TimeSpan.FromSeconds(5);
		public TimeSpan? RewardedMaxWaitTime { get; set; } = TimeSpan.FromSeconds(15);
	}
}
