/*
 * Wraps a Google Mobile Ads banner view behind the AdBase interface. The constructor creates the
 * view at the given size and position, and request loads it. show and hide start the base timer
 * and toggle the view's visibility.
 */
using GoogleMobileAds.Api;
using UnityEngine;

namespace Ads
{
    public class AdBanner : AdBase
    {
        private BannerView _banner;

        public AdBanner(string id, AdsEvents events, AdSize size,
            AdPosition adPosition) : base(id, events)
        {
            _banner = new BannerView(id, size, adPosition);
        }

        public override bool isLoaded()
        {
            return true;
        }

        public override  void request()
        {
           AdRequest request = new AdRequest.Builder()
               .AddTestDevice("YOUR_TEST_DEVICE_ID")
               .Build();

            _banner.LoadAd(request);
        }

        public override void show()
        {
            base.show();
            _banner.Show();
        }

        public override void hide()
        {
            base.hide();
            _banner.Hide();
        }
    }
}
