// Stand-in for the Google Mobile Ads SDK: a full-screen ad; a load fills at once, a show prints one line.
using System;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        private string _adUnitId;
        private bool _loaded;

        public InterstitialAd(string adUnitId)
        {
            _adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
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
        /// Does nothing unless loaded. The ad is used up before its events, so a handler may load the next.
        /// </summary>
        public void Show()
        {
            if (!_loaded)
            {
                return;
            }
            _loaded = false;
            Console.WriteLine("[ad] interstitial " + _adUnitId);
            if (OnAdOpening != null) OnAdOpening(this, EventArgs.Empty);
            if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
        }
    }
}
