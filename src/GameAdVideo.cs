/*
 * Wraps the shared rewarded-video ad so the game can load and show it. The constructor hooks four
 * ad events and starts the first load at once; show() then displays whatever has loaded. Each ad
 * event is passed on to the given GameAdsEvents listener.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;
public class GameAdVideo
{
    private RewardBasedVideoAd rewardVideo;
    private GameAdsEvents events;

    public GameAdVideo(GameAdsEvents events)
    {
        this.events = events;
        // Instance is a single shared object, so these subscriptions attach to the same ad for
        // every GameAdVideo constructed.
        rewardVideo = RewardBasedVideoAd.Instance;
        rewardVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        rewardVideo.OnAdOpening += HandleOnAdOpened;
        rewardVideo.OnAdClosed += HandleOnAdClosed;
        rewardVideo.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        request();
    }


    public void request()
    {
        string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
        AdRequest request = new AdRequest.Builder()
            .Build();
        // Loading runs in the background; a failure comes back through HandleOnAdFailedToLoad.
        rewardVideo.LoadAd(request, adUnitId);        
    }

    public void show()
    {
        rewardVideo.Show();        
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        // A null listener is allowed, and the event is then dropped.
        if (events != null)
        {
            events.OnAdRewarded();
        }        
    }
    public void HandleOnAdOpened(object sender, EventArgs args)
    {
        if(events != null)
        {
            events.onShow();
        }        
    }
    public void HandleOnAdClosed(object sender, EventArgs args)
    {
        if(events != null)
        {
            events.OnClose();
        }         
    }
    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        if (events != null)
        {
            events.OnFailedToLoad();
        }
    }
}
