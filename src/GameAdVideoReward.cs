/*
 * Wraps the shared rewarded-video ad instance from Google Mobile Ads. The constructor hooks its
 * load-failure, open, reward and close events, initialization requests an ad, and show plays it.
 * The callbacks passed to show are kept in fields and run from the reward and load-failure
 * handlers, so a failure on a later load calls the callbacks from the last show. isLoaded lets
 * callers check for a loaded ad before showing.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using GoogleMobileAds.Api;

public class GameAdVideoReward
{
	RewardBasedVideoAd rewardBasedVideo;
	UnityAction event_rewarded;
	UnityAction event_failedToLoad;
	public GameAdVideoReward ()
	{
		rewardBasedVideo = RewardBasedVideoAd.Instance;
		rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
		rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
		rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
	    rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
	}

	public void initialization(){
		string id = "ca-app-pub-0000000000000000/0000000000";
		
		var request = new AdRequest.Builder()
            .Build();
        
        rewardBasedVideo.LoadAd(request, id);
	}
	
	public void show(UnityAction event_rewarded, UnityAction failed_to_load){
		this.event_rewarded = event_rewarded;
		this.event_failedToLoad = failed_to_load;		
		rewardBasedVideo.Show();
	}

	

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args){		
			
		if (event_failedToLoad != null){			
			event_failedToLoad();			
		}
     }

	public bool isLoaded(){
		return rewardBasedVideo.IsLoaded();
	}

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {		
		if(event_rewarded != null){
			event_rewarded ();
		}
    }
}
