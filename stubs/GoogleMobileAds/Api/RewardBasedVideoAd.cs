// Stand-in for the Google Mobile Ads SDK: the shared rewarded video; a load fills at once, a show rewards and prints one line.
using System;

namespace GoogleMobileAds.Api
{
    public class RewardBasedVideoAd
    {
        internal static RewardBasedVideoAd instance;

        public static RewardBasedVideoAd Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new RewardBasedVideoAd();
                }
                return instance;
            }
        }

        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        private string _adUnitId;
        private bool _loaded;

        private RewardBasedVideoAd()
        {
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            _adUnitId = adUnitId;
            _loaded = !AdNetworkStandIn.failLoads;
            if (!_loaded && OnAdFailedToLoad != null)
            {
                OnAdFailedToLoad(this, new AdFailedToLoadEventArgs());
            }
        }

        public bool IsLoaded()
        {
            return _loaded;
        }

        /// <summary>
        /// Does nothing unless loaded. The video is used up before its events, so a handler may load the next.
        /// </summary>
        public void Show()
        {
            if (!_loaded)
            {
                return;
            }
            _loaded = false;
            Console.WriteLine("[ad] rewarded video " + _adUnitId);
            if (OnAdOpening != null) OnAdOpening(this, EventArgs.Empty);
            if (OnAdRewarded != null) OnAdRewarded(this, new Reward());
            if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
        }
    }
}
