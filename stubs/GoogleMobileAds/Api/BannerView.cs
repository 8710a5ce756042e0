// Stand-in for the Google Mobile Ads SDK: a banner view; nothing is drawn, a show or a hide prints one line.
using System;

namespace GoogleMobileAds.Api
{
    public class BannerView
    {
        private string _adUnitId;
        private AdPosition _position;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            _adUnitId = adUnitId;
            _position = position;
        }

        public void LoadAd(AdRequest request)
        {
        }

        public void Show()
        {
            Console.WriteLine("[ad] banner " + _adUnitId + " " + _position);
        }

        public void Hide()
        {
            Console.WriteLine("[ad] banner hidden " + _adUnitId);
        }
    }
}
