// Stand-in for the Google Mobile Ads SDK: banner sizes.
namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }
}
