/*
 * Wraps the Google Mobile Ads rewarded video. The constructor subscribes to the plugin's shared
 * instance, and its load-failure, opening, reward and closing events are forwarded to the
 * AdsEvents callbacks when they are set. request loads using the unit id kept by AdBase, and show
 * starts the spacing timer and plays the video. Each close triggers a new request so a video is
 * ready next time.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;

namespace Ads
{
    // Usada para manter jogador na mesma fase ate que chege a recompensa
    public class AdRewarded : AdBase
    {
        private GoogleMobileAds.Api.RewardBasedVideoAd rewardBasedVideo;
        
        public AdRewarded(string id, AdsEvents events, int timeToShow) : base(id, events, timeToShow)
        {
            // The plugin exposes a single shared object, so each AdRewarded built adds another set
            // of handlers to the same events.
            this.rewardBasedVideo = GoogleMobileAds.Api.RewardBasedVideoAd.Instance;
            this.rewardBasedVideo.OnAdFailedToLoad += this.onFailed;
            this.rewardBasedVideo.OnAdOpening += this.onOpened;
            this.rewardBasedVideo.OnAdRewarded  += this.onRewarded;
            this.rewardBasedVideo.OnAdClosed += this.onClosed;
            this.rewardBasedVideo.OnAdLeavingApplication += this.onClosed;
        }

        public override bool isLoaded()
        {
            return rewardBasedVideo.IsLoaded();
        }

        public override void request()
        {
            AdRequest request = new AdRequest.Builder()
                .Build();
            
            // Unlike the interstitial, the unit id is passed at load time rather than at
            // construction.
            this.rewardBasedVideo.LoadAd(request, getID());
        }

        public override void show()
        {
            base.show();
            this.rewardBasedVideo.Show();    
        }

        public void onClosed(System.Object sender, EventArgs args)
        {
            if (getEvents() != null && getEvents().onClosed!=null)
            {
                getEvents().onClosed();
            }

            this.request();
        }
        
        public void onOpened(System.Object sender, EventArgs args)
        {
            if (getEvents() != null && getEvents().onOpened!=null)
            {
                getEvents().onOpened();
            }

        }
        
        public void onRewarded(System.Object sender, Reward args)
        {
            if (getEvents() != null && getEvents().onRewarded!=null)
            {
                getEvents().onRewarded();
            }

        }

        public void onFailed(System.Object sender, AdFailedToLoadEventArgs args)
        {
            if (getEvents() != null && getEvents().onFailed!=null)
            {
                getEvents().onFailed();
            }
        }
        
    }
}
