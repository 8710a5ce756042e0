using Ads;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;
using P = Persistence;
using G = TestGame;

/// <summary>Branches and edge cases of the rules the jobs rest on.</summary>
public class RuleTests
{
    const string Lv = "Canvas/Levels/", Pg = Lv + "Pages/Page(Clone)/Level(Clone)[", Act = "Canvas/HUD/Action";

    static P.Level lv(int world, int id, int stars)
    {
        return new P.Level { idWorld = world, id = id, strs = stars, ok = true };
    }

    static void earth()
    {
        if (G.shown(Lv + "Back")) G.click(Lv + "Back");
        else G.click("Canvas/Menu/Play");
        G.click("Canvas/Worlds/Earth");
    }

    static GameManager.MatchInfo mi()
    {
        return GameManager.instance.getMatchInfo();
    }

    static void plays(int n)
    {
        for (int i = 0; i < 2 * n; i++) G.click(Act);
    }

    /// <summary>Plays level id, takes stars stars and the flag; true when the congratulation banner came up.</summary>
    static bool finish(int id, int stars)
    {
        G.click(Act);
        for (int i = 1; i <= stars; i++) G.hit(G.levelPath(id) + "/Esencials/Stars/Star" + i);
        G.hit(G.levelPath(id) + "/Esencials/Flag");
        G.wait(1.5f);
        bool banner = G.shown("Canvas/Report/Congrats");
        G.wait(3);
        return banner;
    }

    /// <summary>Best stars kept per level and per world key; save refreshes the cache; a missing world is read again; highest id is the last.</summary>
    [Fact]
    public void SaveKeepsBestStarsPerWorld()
    {
        G.fresh();
        Assert.Null(P.loadWorld(1));
        P.DataBase.saveWorld(1, new P.Levels());
        Assert.NotNull(P.loadWorld(1));

        P.saveLevel(lv(0, 3, 3));
        P.saveLevel(lv(0, 3, 1));
        Assert.Equal(3, P.loadLevel(0, 3).strs);
        Assert.NotNull(P.loadWorld(0));
        P.saveLevel(lv(0, 9, 1));
        P.saveLevel(lv(0, 5, 1));
        P.saveLevel(lv(0, 5, 2));
        Assert.Equal(2, P.loadLevel(0, 5).strs);
        Assert.NotNull(P.loadWorld(0).findLevel(5, 0));
        Assert.Equal(9, P.getLastLevelCompletedInWorld(0).id);

        P.saveLevel(lv(1, 3, 1));
        Assert.Equal(1, P.loadLevel(1, 3).strs);
        Assert.Equal(3, P.loadLevel(0, 3).strs);
        Assert.Equal(3, JsonUtility.FromJson<P.Levels>(PlayerPrefs.GetString("levels", null)).list.Count);
        P.Levels w1 = JsonUtility.FromJson<P.Levels>(PlayerPrefs.GetString("levels_1", null));
        Assert.Equal(1, Assert.Single(w1.list).idWorld);
    }

    /// <summary>Page count rounds up and the last page holds the rest; the list opens on the page of the level after the last completed, or on the last page.</summary>
    [Fact]
    public void LevelListPagesRoundUpAndOpenAtNextLevel()
    {
        G.start();
        GameManager.instance.earth_levels_count = 31;
        earth();
        Assert.Equal("1/3", G.text(Lv + "PageDisplay"));
        G.click(Lv + "Prior");
        Assert.Equal("3/3", G.text(Lv + "PageDisplay"));
        Assert.Equal("31", G.text(Pg + "1]/Text"));
        Assert.False(G.shown(Pg + "2]"));

        GameManager.instance.earth_levels_count = 45;
        P.saveLevel(lv(0, 15, 2));
        earth();
        Assert.Equal("2/3", G.text(Lv + "PageDisplay"));

        P.saveLevel(lv(0, 45, 1));
        earth();
        Assert.Equal("3/3", G.text(Lv + "PageDisplay"));
    }

    /// <summary>Stop re-enables only the slots with pieces left; an empty one stays at alpha 0.3.</summary>
    [Fact]
    public void StopEnablesOnlySlotsWithPiecesLeft()
    {
        G.start();
        P.saveLevel(lv(0, 2, 1));
        G.openLevel("Earth", 3);
        string s1 = "Canvas/HUD/Slots/Slot(Clone)[1]", s2 = "Canvas/HUD/Slots/Slot(Clone)[2]";
        G.click(s2);
        G.click(Act);
        Assert.False(G.get<Button>(s1).interactable);
        G.click(Act);
        Assert.True(G.get<Button>(s1).interactable);
        Assert.Equal(1f, G.get<CanvasGroup>(s1).alpha);
        Assert.False(G.get<Button>(s2).interactable);
        Assert.Equal(0.3f, G.get<CanvasGroup>(s2).alpha);
    }

    /// <summary>The solution promo comes from the third play's stop on, the hint once ever; a solution click or a level load resets the count; none while the solution shows.</summary>
    [Fact]
    public void SolutionPromotion()
    {
        G.start();
        P.saveLevel(lv(0, 1, 3));
        G.openLevel("Earth", 2);
        Animator an = G.get<Animator>("Canvas/HUD/Solution");
        string hint = "Canvas/HUD/Solution/hint_solution";
        plays(3);
        G.click(Act);
        Assert.False(G.shown(hint));
        an.SetTrigger("-");
        G.click(Act);
        Assert.Equal("promo", an.lastTrigger);
        Assert.False(G.shown(hint));

        G.click("Canvas/HUD/Solution");
        G.click("Canvas/Dialog/Cancel");
        an.SetTrigger("-");
        plays(2);
        Assert.Equal("-", an.lastTrigger);

        G.click("Canvas/HUD/Menu");
        G.click("Canvas/Dialog/Ok");
        G.click(Pg + "2]");
        plays(2);
        Assert.Equal("Normal", an.lastTrigger);

        P.setPremium();
        G.click("Canvas/HUD/Solution");
        plays(3);
        Assert.Equal("Normal", an.lastTrigger);
    }

    /// <summary>MatchInfo: stars cleared on stop, repeat count; the banner only for a first 3-star finish.</summary>
    [Fact]
    public void MatchInfoAndFirstThreeStars()
    {
        G.start();
        P.saveLevel(lv(0, 1, 3));
        G.openLevel("Earth", 2);
        G.click(Act);
        G.hit(G.levelPath(2) + "/Esencials/Stars/Star1");
        Assert.Equal(1, mi().starsCollected);
        G.click(Act);
        Assert.Equal(0, mi().starsCollected);

        Assert.False(finish(2, 2));
        Assert.Equal(1, mi().getRepeatCount());
        G.click("Canvas/Report/Main/Repeat");
        Assert.True(finish(2, 3));
        G.click("Canvas/Report/Main/Repeat");
        Assert.False(finish(2, 3));
        Assert.Equal(3, mi().getRepeatCount());
    }

    /// <summary>A world opens at exactly its need, counting the stars earned in the other worlds.</summary>
    [Fact]
    public void WorldOpensAtItsNeedFromAllWorldsStars()
    {
        G.start();
        P.saveLevel(lv(0, 1, 3));
        P.saveLevel(lv(0, 2, 3));
        GameManager.instance.space_stars_needed = 6;
        G.click("Canvas/Menu/Play");
        Assert.Equal("0/135", G.text("Canvas/Worlds/Space/Stars/Text"));
        Assert.False(G.shown("Canvas/Worlds/Space/Lock"));
    }

    /// <summary>A tyre pushes the ball from its centre at 2; just below it (direction y in -0.5..0) the downward part is halved, further below it is not.</summary>
    [Fact]
    public void TyreHalvesTheDownwardPushJustBelowItsCentre()
    {
        PieceAndServiceJobTests.creator(null);
        PieceAndServiceJobTests.place(4, Vector3.right).position = Vector3.zero;
        G.click(Act);
        Rigidbody2D ball = Object.FindObjectOfType<Ball>().getRig();
        ball.gravityScale = 0;
        foreach ((float y, Vector2 push) in new[] { (-0.5f, new Vector2(-1.789f, -0.447f)), (-2f, new Vector2(-0.894f, -1.789f)) })
        {
            ball.velocity = Vector2.zero;
            ball.transform.position = new Vector3(-1, y, 0);
            G.hit("SandBox/Puzzles/tire(Clone)");
            Assert.True(Vector2.Distance(push, ball.velocity) < 0.02f, ball.velocity.ToString());
        }
    }

    /// <summary>A rewarded video's callbacks end with its close: the next video's failed preload says nothing.</summary>
    [Fact]
    public void RewardedCallbacksEndWithTheVideo()
    {
        G.start();
        P.saveLevel(lv(0, 1, 1));
        G.openLevel("Earth", 2);
        AdNetworkStandIn.failLoads = true;
        G.click("Canvas/HUD/Solution");
        G.click("Canvas/Dialog/Ok");
        Assert.True(G.shown(G.levelPath(2) + "/Solution"));
        Assert.False(G.shown("Canvas/Dialog"));
    }

    /// <summary>Ad cooldown: 0 s always; 30 s counted on real time from startup, then from each show, also at timeScale 0.</summary>
    [Fact]
    public void AdCooldown()
    {
        G.fresh();
        AdInterstitial ad = new AdInterstitial("i", null, 30);
        AdRewarded free = new AdRewarded("r", null, 0);
        Assert.True(free.canShow());
        Time.timeScale = 0;
        Host.Run(29.9f);
        Assert.False(ad.canShow());
        Host.Run(0.2f);
        Assert.True(ad.canShow());
        ad.show();
        free.show();
        Assert.True(free.canShow());
        Host.Run(29.9f);
        Assert.False(ad.canShow());
        Host.Run(0.2f);
        Assert.True(ad.canShow());
        Time.timeScale = 1;
    }

    /// <summary>translate(id, true) upper-cases; a missing key is null and leaves a label's text.</summary>
    [Fact]
    public void TranslatorUpperCaseAndMissingKey()
    {
        G.start();
        Assert.Equal(Translator.Translator.instance().translate("play").ToUpper(), Translator.Translator.instance().translate("play", true));
        Assert.Null(Translator.Translator.instance().translate("no_such_key"));
        GameObject go = new GameObject("Label");
        go.SetActive(false);
        go.AddComponent<Text>().text = "keep";
        go.AddComponent<Translator.TranslatorUI>().id = "no_such_key";
        go.SetActive(true);
        Assert.Equal("keep", go.GetComponent<Text>().text);
    }

    /// <summary>A purchase the player cancels shows no error.</summary>
    [Fact]
    public void PurchaseCancelledShowsNoError()
    {
        G.start();
        G.click("Canvas/Menu/Premium");
        G.get<IAPButton>("Canvas/DialogPremium/Buy").onPurchaseFailed.Invoke(null, PurchaseFailureReason.UserCancelled);
        Host.Frame();
        Assert.False(G.shown("Canvas/Dialog"));
    }
}
