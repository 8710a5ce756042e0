/*
 * Wraps a Google Mobile Ads interstitial. The constructor creates the ad and routes its
 * load-failure, opening, closing and leaving-application events to handlers that forward them to
 * the AdsEvents callbacks. show starts the base spacing timer and displays the ad, requesting it
 * first when it is not loaded. Each close requests a fresh ad.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;

namespace Ads
{
    // Usada para pular entre fases dos jogos
    public class AdInterstitial : AdBase
    {
        /// <summary>
        /// Static, so it is shared by every instance; constructing another AdInterstitial replaces
        /// the ad the earlier instances use.
        /// </summary>
        private static InterstitialAd _interstitial;

        public AdInterstitial(string id, AdsEvents events, int timeToShow) : base(id, events, timeToShow)
        {
            _interstitial = new InterstitialAd(id);

            _interstitial.OnAdFailedToLoad += this.OnFailed;
            _interstitial.OnAdOpening += this.OnOpening;
            _interstitial.OnAdClosed += this.OnClose;
            // Leaving the app is treated like a close, so onClosed fires and a new ad is
            // requested.
            _interstitial.OnAdLeavingApplication += this.OnClose;
        }

        public override bool isLoaded()
        {
            return _interstitial.IsLoaded();
        }

        public override void show()
        {
            base.show();
            
            if (_interstitial.IsLoaded())
                _interstitial.Show();
            else {
                request();    
                _interstitial.Show();
            }
        }

        public override void hide()
        {
            base.hide();
        }

        public override void request()
        {
            AdRequest request = new AdRequest.Builder()
                .AddTestDevice("YOUR_TEST_DEVICE_ID")
                .Build();
            
            _interstitial.LoadAd(request);
        }

        public void OnClose(System.Object sender, EventArgs args)
        {
            // Both the callback holder and the callback may be null.
            if (getEvents() != null && getEvents().onClosed!=null)
            {
                getEvents().onClosed();
            }
            request(); // Re-cache
        }
        
        public void OnOpening(System.Object sender, EventArgs args)
        {
            if (getEvents() != null && getEvents().onOpened!=null)
            {
                getEvents().onOpened();
            }

        }
        
        public void OnFailed(System.Object sender, EventArgs args)
        {
            if (getEvents() != null && getEvents().onFailed!=null)
            {
                getEvents().onFailed();
            }

        }
        
    }
}
