using System;

namespace GoogleMobileAds.Common
{
    /// Describes a Client interface for the AdLoader class
    public interface IAdLoaderClient
    {
        // The OnCustomNativeTemplateAdLoaded event is raised when a CustomNativeTemplateAd has been
        // loaded. The event handler is passed the CustomNativeEventArgs containing the loaded ad.
        event EventHandler<GoogleMobileAds.Api.CustomNativeEventArgs>
            OnCustomNativeTemplateAdLoaded;

        // The OnAdFailedToLoad event is raised when an ad load fails. The event handler is passed
        // the fail reason.
        event EventHandler<GoogleMobileAds.Api.AdFailedToLoadEventArgs>
            OnAdFailedToLoad;

        // Response to the LoadAd call. Passes the ad request to the client for loading.
        void LoadAd(GoogleMobileAds.Api.AdRequest request);
    }
}
