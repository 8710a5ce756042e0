namespace GoogleMobileAds.Common
{
    // Describes the methods and signals required to run on an instance of initialized MobileAds
    // objects.
    public interface IMobileAdsClient
    {

        /// Initialize the mobile ad client.
        void Initialize(string appId);

        /// Sets the application's volume.
        void SetApplicationVolume(float volume);

        /// Sets a boolean indicating whether the application is muted.
        void SetApplicationMuted(bool muted);

        /// Sets a boolean indicating whether to pause on background.
        void SetiOSAppPauseOnBackground(bool pause);
    }
}
