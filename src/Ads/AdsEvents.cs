/*
 * Optional callbacks the ad wrappers invoke after checking each for null.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Ads
{
    public class AdsEvents
    {
        public UnityAction onRewarded;
        public UnityAction onFailed;
        public UnityAction onOpened;
        public UnityAction onClosed;
    }
}
