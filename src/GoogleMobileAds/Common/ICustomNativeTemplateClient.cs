using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    // Describes a client interface for operations tied to a Custom Template ad.
    public interface ICustomNativeTemplateClient
    {
        // Returns the template type that this ad corresponds to.
        string GetTemplateId();

        // Returns the Asset keyed by the key parameter. Note that this asset can (and should) be
        // loaded at
        // the time the adLoader hands an ad to GoogleMobileAds.Api.
        byte[] GetImageByteArray(string key);

        // Returns a list of all available assets.
        List<string> GetAvailableAssetNames();

        // Returns a string from the client, mapped from the key given.
        string GetText(string key);

        // Performs the click behaviour specified by the client, such as opening the url in the
        // appropriate browser, or by going to a specific map location.
        // See https://goo.gl/4pj0Rf for the current set of options.
        void PerformClick(string assetName);

        // Records an impression in the client on the ad's Google Impression Server.
        void RecordImpression();
    }
}
