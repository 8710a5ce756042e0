using UnityEngine.Events;

namespace Ads
{
    /// <summary>
    /// The game's ads on APP's unit ids: an interstitial at most every 30 s and a rewarded video.
    /// </summary>
    public class AdsManager
    {
        private AdInterstitial _interstitial;
        private AdRewarded _rewarded;
        private AdsEvents _rewardedEvents = new AdsEvents();

        public AdsManager()
        {
            _interstitial = new AdInterstitial(APP.instance.getId_interstital(), new AdsEvents(), 30);
            _rewarded = new AdRewarded(APP.instance.getId_rewarded(), _rewardedEvents, 0);
        }

        public void requestInterstital()
        {
            _interstitial.request();
        }

        /// <summary>
        /// Skipped once ads are off (premium) or within the cooldown.
        /// </summary>
        public void showInterstitial()
        {
            if (APP.instance.showAds && _interstitial.canShow())
            {
                _interstitial.show();
            }
        }

        public void requestRewarded()
        {
            _rewarded.request();
        }

        public bool isLoadedReward()
        {
            return _rewarded.isLoaded();
        }

        /// <summary>
        /// The callbacks belong to this show: they are cleared when the video closes, before the
        /// next one preloads.
        /// </summary>
        public void showRewarded(UnityAction onRewarded, UnityAction onFailed, UnityAction onClosed)
        {
            _rewardedEvents.onRewarded = onRewarded;
            _rewardedEvents.onFailed = onFailed;
            _rewardedEvents.onClosed = () =>
            {
                _rewardedEvents.onRewarded = null;
                _rewardedEvents.onFailed = null;
                _rewardedEvents.onClosed = null;
                onClosed();
            };
            _rewarded.show();
        }
    }
}
