// Stand-in for the Google Mobile Ads network: the switch a test uses to make ad loads fail.
namespace GoogleMobileAds.Api
{
    public static class AdNetworkStandIn
    {
        /// <summary>
        /// While true, every interstitial and rewarded video LoadAd raises OnAdFailedToLoad and the ad
        /// stays unloaded. Banners are not affected.
        /// </summary>
        public static bool failLoads;

        /// <summary>
        /// A new process for tests: loads succeed again and RewardBasedVideoAd.Instance is rebuilt.
        /// </summary>
        public static void reset()
        {
            failLoads = false;
            RewardBasedVideoAd.instance = null;
        }
    }
}
