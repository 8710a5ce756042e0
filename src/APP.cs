using UnityEngine;

/// <summary>
/// This app's store links and ad unit ids (placeholders), and the game's ads.
/// </summary>
public class APP : App.AppBase
{
    public static APP instance = build();
    public static Ads.AdsManager ads = new Ads.AdsManager();

    private static APP build()
    {
        APP app = new APP();
        app.setLinkStore("https://play.google.com/store/apps/details?id=com.example.game",
            "https://apps.apple.com/app/id0000000000");
        app.setId_interstitial("ca-app-pub-0000000000000000/0000000001", "ca-app-pub-0000000000000000/0000000002");
        app.setId_rewarded("ca-app-pub-0000000000000000/0000000003", "ca-app-pub-0000000000000000/0000000004");
        return app;
    }

    /// <summary>
    /// Remembers the rating, so the rate buttons give way to share, and opens the store page.
    /// </summary>
    public static void rate()
    {
        Persistence.saveRated();
        Application.OpenURL(instance.getLinkStore());
    }

    public static void rate(int world, int level)
    {
        rate();
        Analytics.rate(world, level);
    }
}
