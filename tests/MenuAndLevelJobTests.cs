/*
 * End-to-end tests drive the game scene through clicks, touches and timed waits on TestGame,
 * aliased G, and then check the UI, the saved progress and the physics. Each test builds its
 * starting state with start, which clears the save, writes completed earth levels and optionally
 * premium, and only then calls Scene.start, so the first screens reflect that progress. Small
 * readers (lv, locked, star, page, outline) find UI objects by hierarchy path, where a bracketed
 * index picks among clones that share a name. Tests that read Console.Out swap the writer in and
 * put the old one back in finally.
 */
using System;
using System.IO;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;
using G = TestGame;

/// <summary>Menu, worlds, level list, placing, play, completion, report, solution, skip, leave, premium.</summary>
public class MenuAndLevelJobTests
{
    /// <summary>
    /// Hierarchy paths shared by many tests; Slot1 is the first inventory slot, matched by its [1]
    /// index among the Slot(Clone) siblings.
    /// </summary>
    const string Msg = "Canvas/Dialog/Message", Ok = "Canvas/Dialog/Ok", Action = "Canvas/HUD/Action", Slot1 = "Canvas/HUD/Slots/Slot(Clone)[1]";

    /// <summary>
    /// Assertions compare against the Translator's text for a key rather than fixed English, so
    /// they hold whatever language is active.
    /// </summary>
    static string tr(string key) => Translator.Translator.instance().translate(key);
    /// <summary>
    /// n counts from 1 within the page now shown, not across the world: with 15 buttons per page,
    /// lv(1) on page 3 is level 31, as the list test checks.
    /// </summary>
    static string lv(int n) => "Canvas/Levels/Pages/Page(Clone)/Level(Clone)[" + n + "]";
    /// <summary>
    /// Locked means the Lock image is enabled, not that the button object is inactive.
    /// </summary>
    static bool locked(int n) => G.get<Image>(lv(n) + "/Lock").enabled;
    /// <summary>
    /// A star is lit when its Image is enabled; saving level 2 with 1 star enables Star1 and leaves
    /// Star2 off.
    /// </summary>
    static bool star(int level, int n) => G.get<Image>(lv(level) + "/Stars/Star" + n).enabled;
    /// <summary>
    /// Reads the "current/total" page label, e.g. "1/3" for earth's first page.
    /// </summary>
    static string page() => G.text("Canvas/Levels/PageDisplay");
    /// <summary>
    /// Reads the _ShowOutLine shader float; the tests expect 1 on the selected piece and 0 on the
    /// others.
    /// </summary>
    static float outline(GameObject piece) => piece.GetComponent<SpriteRenderer>().material.GetFloat("_ShowOutLine");
    /// <summary>
    /// The ok record with its stars is what unlocks the next level and lights stars in the list.
    /// </summary>
    static void save(int id, int stars) => Persistence.saveLevel(new Persistence.Level { id = id, strs = stars, ok = true });

    /// <summary>A new process; its save has earth levels 1..done with stars each (and premium); then the scene starts.</summary>
    static void start(int done = 0, int stars = 1, bool premium = false)
    {
        // Saves must be written after fresh clears state and before Scene.start reads it.
        G.fresh();
        // Inclusive 1..done; done = 0 skips the loop and leaves only level 1 open.
        for (int i = 1; i <= done; i++)
        {
            save(i, stars);
        }
        if (premium)
        {
            Persistence.setPremium();
        }
        Scene.start();
    }

    /// <summary>
    /// The usual route to earth's first list page: menu, then world picker, then earth.
    /// </summary>
    static void earthList()
    {
        G.click("Canvas/Menu/Play");
        G.click("Canvas/Worlds/Earth");
    }

    /// <summary>
    /// Each touch phase gets its own frame so the level list sees both the begin and the end.
    /// Moving toward smaller x (800 to 100) turns to the next page; the reverse turns back.
    /// </summary>
    static void swipe(float fromX, float toX)
    {
        Input.SetTouch(TouchPhase.Began, new Vector2(fromX, 960));
        Host.Frame();
        Input.SetTouch(TouchPhase.Ended, new Vector2(toX, 960));
        Host.Frame();
    }

    /// <summary>
    /// Action toggles between PLAY and STOP, so two clicks run the level once and reset it; tests
    /// use this as one failed attempt.
    /// </summary>
    static void playStop()
    {
        G.click(Action);
        G.click(Action);
    }

    [Fact]
    public void StartShowsMenuAndHidesCreatorOnMobile()
    {
        G.start();
        Assert.True(G.shown("Canvas/Menu/Play"));
        Assert.True(G.shown("Canvas/Menu/LevelCreator"));
        Assert.False(G.shown("Canvas/Worlds"));
        // The mobile flag is set between fresh and Scene.start, because the menu settles whether
        // the creator button is visible when the scene starts.
        G.fresh();
        Application.isMobilePlatform = true;
        Scene.start();
        Assert.True(G.shown("Canvas/Menu/Play"));
        Assert.False(G.shown("Canvas/Menu/LevelCreator"));
    }

    [Fact]
    public void WorldsShowStarsAndLockSpaceUntilPremium()
    {
        // Two earth levels at 3 stars each make the earth card read 6/135.
        start(2, 3);
        G.click("Canvas/Menu/Play");
        Assert.False(G.shown("Canvas/Menu"));
        Assert.Equal("6/135", G.text("Canvas/Worlds/Earth/Stars/Text"));
        Assert.Equal("100", G.text("Canvas/Worlds/Space/Band/Needed"));
        Assert.True(G.shown("Canvas/Worlds/Space/Lock"));
        // While space is locked, a click only raises the locked-world dialog and never opens its
        // level list.
        G.click("Canvas/Worlds/Space");
        Assert.Equal(tr("msgWorldLocked"), G.text(Msg));
        Assert.False(G.shown("Canvas/Levels"));
        G.click(Ok);
        G.click("Canvas/Worlds/Earth");
        Assert.False(G.shown("Canvas/Worlds"));
        Assert.Equal(Translator.Translator.instance().translate("world_earth", true), G.text("Canvas/Levels/Title"));
        // Premium set mid-session shows up only when Back rebuilds the world picker, which then
        // drops the lock and shows space's star count.
        Persistence.setPremium();
        G.click("Canvas/Levels/Back");
        Assert.False(G.shown("Canvas/Worlds/Space/Lock"));
        Assert.Equal("0/135", G.text("Canvas/Worlds/Space/Stars/Text"));
        G.click("Canvas/Worlds/Space");
        Assert.Equal(Translator.Translator.instance().translate("world_space", true), G.text("Canvas/Levels/Title"));
    }

    [Fact]
    public void LevelListPagesWrapAndUnlocksByProgress()
    {
        G.start();
        earthList();
        Assert.Equal("1/3", page());
        // A fresh save gives earth 3 pages of 15 buttons, and only level 1 is open.
        Assert.Equal(15, G.find("Canvas/Levels/Pages/Page(Clone)").transform.childCount);
        Assert.False(locked(1));
        Assert.True(locked(2));
        // A locked level raises a dialog and leaves the level unopened.
        G.click(lv(2));
        Assert.Equal(tr("msgLevelLocked"), G.text(Msg));
        Assert.False(G.shown(G.levelPath(2)));
        G.click(Ok);
        // Prior on page 1 wraps to the last page, and Next on the last page wraps to page 1.
        G.click("Canvas/Levels/Prior");
        Assert.Equal("3/3", page());
        Assert.Equal("31", G.text(lv(1) + "/Text"));
        G.click("Canvas/Levels/Next");
        Assert.Equal("1/3", page());
        swipe(800, 100);
        Assert.Equal("2/3", page());
        // From page 2, two backward swipes go to page 1 and then wrap to page 3.
        swipe(100, 800);
        swipe(100, 800);
        Assert.Equal("3/3", page());

        // Saved while the list is already built, so the test goes Back and reopens earth before it
        // reads stars and locks.
        save(1, 3);
        save(2, 1);
        G.click("Canvas/Levels/Back");
        Assert.True(G.shown("Canvas/Worlds"));
        G.click("Canvas/Worlds/Earth");
        Assert.True(star(1, 3));
        Assert.True(star(2, 1));
        Assert.False(star(2, 2));
        // With levels 1 and 2 done, 3 is open and 4 is still locked: each completion unlocks only
        // the next level.
        Assert.False(locked(3));
        Assert.True(locked(4));
        Persistence.setPremium();
        G.click("Canvas/Levels/Back");
        G.click("Canvas/Worlds/Earth");
        // Premium opens level 15, which progress alone would not reach.
        Assert.False(locked(15));
        // Called directly for water, the level form shows a 0/0 page label.
        FormManager.instance.levelForm.show(GameManager.Worlds.water);
        Assert.Equal("0/0", page());
    }

    [Fact]
    public void SlotPlacesSelectedPieceThatDragsAndDeletes()
    {
        start(2);
        G.openLevel("Earth", 3);
        Assert.True(G.shown(G.levelPath(3)));
        Assert.False(G.shown("Canvas/Levels"));
        // Level 3 starts with two pieces in the first slot and one in the second.
        Assert.Equal("2", G.text(Slot1 + "/Count"));
        Assert.Equal("1", G.text("Canvas/HUD/Slots/Slot(Clone)[2]/Count"));
        // Each click places one piece and lowers the count; at 0 the button stops being
        // interactable.
        G.click(Slot1);
        G.click(Slot1);
        Assert.Equal("0", G.text(Slot1 + "/Count"));
        Assert.False(G.get<Button>(Slot1).interactable);
        GameObject piece = G.find("SandBox/Puzzles/wood(Clone)[1]"), second = G.find("SandBox/Puzzles/wood(Clone)[2]");
        // Both pieces appear at the origin; the newest is selected and outlined, and the earlier
        // one's outline falls to 0.
        Assert.Equal((0f, 1f), (outline(piece), outline(second)));
        Assert.True(G.shown("Canvas/EditorSelectable"));

        // at is the origin's screen point, where new pieces appear; point is any other screen
        // spot.
        Vector3 at = Camera.main.WorldToScreenPoint(Vector3.zero), point = new Vector3(810, 1440, 0);
        // A press on empty screen moves nothing.
        G.press(point);
        Assert.Equal((Vector3.zero, Vector3.zero), (piece.transform.position, second.transform.position));
        // Dragging from the origin moves piece [1] to the world point under the finger and selects
        // it, so the outlines swap.
        G.press(at, point);
        Vector3 world = Camera.main.ScreenToWorldPoint(point);
        Assert.Equal(world.x, piece.transform.position.x, 3);
        Assert.Equal(world.y, piece.transform.position.y, 3);
        Assert.Equal((1f, 0f), (outline(piece), outline(second)));

        // Play then stop hides the edit panel; pressing the moved piece selects it again.
        playStop();
        Assert.False(G.shown("Canvas/EditorSelectable"));
        G.press(point);
        Assert.True(G.shown("Canvas/EditorSelectable"));
        // Delete destroys the piece (Unity's == null holds after that), gives it back to the slot
        // and makes the button usable again.
        G.click("Canvas/EditorSelectable/Delete");
        Assert.True(piece == null);
        Transform star = G.find(G.levelPath(3) + "/Esencials/Stars/Star1").transform;
        // Level elements don't follow a drag during play: the star stays at its place and nothing
        // gets selected.
        G.press(Camera.main.WorldToScreenPoint(star.position), point);
        Assert.Equal(new Vector3(-1, 1.5f, 0), star.position);
        Assert.Equal("1", G.text(Slot1 + "/Count"));
        Assert.True(G.get<Button>(Slot1).interactable);
        Assert.False(G.shown("Canvas/EditorSelectable"));

        // Completing level 3 and taking Next opens level 4 with a fresh slot.
        G.complete(3, 1);
        G.click("Canvas/Report/Main/Next");
        G.click(Slot1);
        piece = G.find("SandBox/Puzzles/wood(Clone)");
        G.press(at, point);
        Assert.Equal(world.x, piece.transform.position.x, 3);
        // Once the material is rebuilt, a press after play and stop must still set the outline on
        // the piece.
        piece.GetComponent<Selectable>().reinitMaterial();
        playStop();
        G.press(point);
        Assert.Equal(1f, outline(piece));
    }

    [Fact]
    public void PlayDropsPiecesAndBallStopPutsAllBack()
    {
        start(0, 1, true);
        G.click("Canvas/Menu/Play");
        G.click("Canvas/Worlds/Space");
        G.click(lv(1));
        // Places the wood and the gravity changer from the two slots.
        G.click(Slot1);
        G.click("Canvas/HUD/Slots/Slot(Clone)[2]");
        string star1 = G.levelPath(1) + "/Esencials/Stars/Star1";
        Transform wood = G.find("SandBox/Puzzles/wood(Clone)").transform;
        Transform ball = G.find(G.levelPath(1) + "/Esencials/Ball(Clone)").transform;
        Vector3 woodAt = wood.position, ballAt = ball.position;
        Assert.Equal("PLAY", G.text(Action + "/Text"));

        // PLAY turns into STOP and physics runs, so the wood and the ball both fall within 0.5 s.
        G.click(Action);
        Assert.Equal("STOP", G.text(Action + "/Text"));
        G.wait(0.5f);
        Assert.True(wood.position.y < woodAt.y);
        Assert.True(ball.position.y < ballAt.y);
        G.hit(star1);
        // A star contact hides its sprite, and the gravity changer turns gravity to 40 upward.
        G.hit("SandBox/Puzzles/gravityChanger(Clone)");
        Assert.Equal(40f, Physics2D.gravity.y, 3);
        Assert.False(G.get<SpriteRenderer>(star1 + "/Sprite").enabled);

        // Stopping puts back piece and ball positions, the star sprite and the downward gravity;
        // the 0.2 s wait shows nothing moves while stopped.
        G.click(Action);
        Assert.Equal("PLAY", G.text(Action + "/Text"));
        Assert.Equal(woodAt, wood.position);
        Assert.Equal(ballAt, ball.position);
        Assert.True(G.get<SpriteRenderer>(star1 + "/Sprite").enabled);
        Assert.Equal(-30f, Physics2D.gravity.y, 3);
        G.wait(0.2f);
        Assert.Equal(woodAt, wood.position);
        Assert.Equal(ballAt, ball.position);
    }

    [Fact]
    public void FlagCompletesSavesBestAndShowsReport()
    {
        start(1);
        G.openLevel("Earth", 2);
        G.click(Action);
        GameManager gm = G.get<GameManager>("GameManager");
        AudioClip[] clips = { gm.clip_collect_star_1, gm.clip_collect_star_2, gm.clip_collect_star_3 };
        string stars = G.levelPath(2) + "/Esencials/Stars/Star";
        // Each star plays its own collect clip once, clip n for star n.
        for (int i = 1; i <= 3; i++)
        {
            G.hit(stars + i);
            Assert.Equal(1, G.get<AudioSource>(stars + i).playCount);
            Assert.Same(clips[i - 1], G.get<AudioSource>(stars + i).lastPlayed);
        }
        // A star already collected plays nothing more.
        G.hit(stars + 1);
        Assert.Equal(1, G.get<AudioSource>(stars + 1).playCount);

        // The flag completes the level: by 1.5 s the 3-star best is saved and the congrats panel
        // covers the main report. By 4 s in all the panel is gone and the report shows the level
        // number and three lit stars.
        G.hit(G.levelPath(2) + "/Esencials/Flag");
        G.wait(1.5f);
        Assert.Equal(3, Persistence.loadLevel(0, 2).strs);
        Assert.True(G.shown("Canvas/Report/Congrats"));
        Assert.False(G.shown("Canvas/Report/Main"));
        G.wait(2.5f);
        Assert.False(G.shown("Canvas/Report/Congrats"));
        Assert.Equal("2", G.text("Canvas/Report/Main/Number"));
        Color lit = G.get<ReportForm>("Canvas/Report").colorStarActive;
        for (int i = 1; i <= 3; i++)
        {
            Assert.Equal(lit, G.get<Image>("Canvas/Report/Main/Star" + i).color);
        }
        G.click("Canvas/Report/Main/Levels");
        // Back in the list, completing 2 has opened 3 but not 4.
        Assert.False(locked(3));
        Assert.True(locked(4));
    }

    [Fact]
    public void ReportButtonsRepeatNextLevelsRateAndContinue()
    {
        start(9, 3);
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        // Console output is captured to check the share, analytics and store-link lines.
        Console.SetOut(log);
        try
        {
            G.openLevel("Earth", 9);
            // Replaying level 9 with 1 star keeps the saved 3 and skips the congrats panel; the
            // report shows 1 star, so Star2 is inactive.
            G.complete(9, 1);
            Assert.Equal(3, Persistence.loadLevel(0, 9).strs);
            Assert.False(G.shown("Canvas/Report/Congrats"));
            Assert.Equal(G.get<ReportForm>("Canvas/Report").colorStarInactive, G.get<Image>("Canvas/Report/Main/Star2").color);
            // On this completion Share is offered instead of Rate; after level 10 Rate is offered.
            Assert.True(G.shown("Canvas/Report/Main/RateShare/Share"));
            Assert.False(G.shown("Canvas/Report/Main/RateShare/Rate"));
            G.click("Canvas/Report/Main/Share");
            G.wait(0.5f);
            // The share line with the store link appears once the 0.5 s wait has passed.
            Assert.Contains("[share] Gravitysics | " + APP.instance.getLinkStore(), log.ToString());

            // Repeat closes the report and resets the level to PLAY.
            G.click("Canvas/Report/Main/Repeat");
            Assert.False(G.shown("Canvas/Report"));
            Assert.Equal("PLAY", G.text(Action + "/Text"));
            G.complete(9, 1);
            G.click("Canvas/Report/Main/Next");
            Assert.False(G.shown("Canvas/Report"));
            Assert.True(G.shown(G.levelPath(10)));

            G.complete(10, 1);
            // Analytics names earth world_0 and logs the level and the star score.
            Assert.Contains("[analytics] Complete:world_0:level_10 score 1", log.ToString());
            Assert.True(G.shown("Canvas/Report/Main/RateShare/Rate"));
            // Rate records the rated flag and opens the store link.
            G.click("Canvas/Report/Main/RateShare");
            G.wait(0.3f);
            Assert.True(Persistence.getRated());
            Assert.Contains(APP.instance.getLinkStore(), log.ToString());

            G.click("Canvas/Report/Main/Levels");
            Assert.False(G.shown("Canvas/Report"));
            Assert.False(G.shown(G.levelPath(10)));
            // After rating, completing level 10 again offers Share instead of Rate.
            G.click(lv(10));
            G.complete(10, 1);
            Assert.True(G.shown("Canvas/Report/Main/RateShare/Share"));

            GameObject canvas = G.find("Canvas");
            // Continue reloads the scene: Canvas is a new object and the menu is showing.
            G.click("Canvas/Report/Main/Continue");
            Assert.NotSame(canvas, G.find("Canvas"));
            Assert.True(G.shown("Canvas/Menu/Play"));
            Assert.False(G.shown("Canvas/Report"));
        }
        finally
        {
            // Restored even when an assertion fails, so other tests' output is not captured.
            Console.SetOut(console);
        }
    }

    [Fact]
    public void SolutionAsksThenVideoOrPremiumAtOnce()
    {
        string outlines = G.levelPath(2) + "/Solution";
        G.fresh();
        save(1, 1);
        // Ad loads are set to fail before the scene starts, so no video is ready when the level
        // opens.
        AdNetworkStandIn.failLoads = true;
        Scene.start();
        G.openLevel("Earth", 2);
        // The first tap asks; accepting with no video loaded reports it unavailable.
        G.click("Canvas/HUD/Solution");
        Assert.Equal(tr("watchVideoSolution"), G.text(Msg));
        G.click(Ok);
        Assert.Equal(tr("videoNotAvailable"), G.text(Msg));
        G.click(Ok);
        AdNetworkStandIn.failLoads = false;
        // Once loads succeed, the next tap still reports no video without asking. The tap after
        // that shows the solution outlines at once and disables the button.
        G.click("Canvas/HUD/Solution");
        Assert.Equal(tr("videoNotAvailable"), G.text(Msg));
        G.click(Ok);
        Assert.False(G.shown(outlines));
        G.click("Canvas/HUD/Solution");
        Assert.False(G.shown("Canvas/Dialog"));
        Assert.True(G.shown(outlines));
        Assert.False(G.get<Button>("Canvas/HUD/Solution").interactable);

        // With premium the solution shows on the first tap, with no dialog.
        start(0, 1, true);
        G.openLevel("Earth", 2);
        G.click("Canvas/HUD/Solution");
        Assert.False(G.shown("Canvas/Dialog"));
        Assert.True(G.shown(outlines));
    }

    [Fact]
    public void ThirdFailedPlayPromotesSolutionWithHintOnceEver()
    {
        const string hint = "Canvas/HUD/Solution/hint_solution";
        start(1);
        G.openLevel("Earth", 2);
        playStop();
        playStop();
        Assert.NotEqual("promo", G.get<Animator>("Canvas/HUD/Solution").lastTrigger);
        Assert.False(G.shown(hint));
        // The third failed attempt, not the second, fires the promo animation and shows the hint.
        playStop();
        Assert.Equal("promo", G.get<Animator>("Canvas/HUD/Solution").lastTrigger);
        Assert.True(G.shown(hint));

        // In a new process the third failure still fires promo, but the hint stays hidden, so
        // having shown it persists in the save.
        G.newProcess();
        Scene.start();
        G.openLevel("Earth", 2);
        playStop();
        playStop();
        playStop();
        Assert.Equal("promo", G.get<Animator>("Canvas/HUD/Solution").lastTrigger);
        Assert.False(G.shown(hint));
    }

    [Fact]
    public void SkipConfirmsOrPlaysVideoAndOffersWorldsAtTheEnd()
    {
        start(3);
        G.openLevel("Earth", 2);
        // A first skip asks and, on Ok, goes straight to the next level.
        G.click("Canvas/HUD/Next");
        Assert.Equal(tr("askSkipNoAds"), G.text(Msg));
        G.click(Ok);
        Assert.True(G.shown(G.levelPath(3)));

        // A later skip asks nothing; the level changes only after a delay of between 0.4 s and 0.6
        // s.
        G.click("Canvas/HUD/Next");
        Assert.False(G.shown("Canvas/Dialog"));
        G.wait(0.4f);
        Assert.True(G.shown(G.levelPath(3)));
        G.wait(0.2f);
        Assert.True(G.shown(G.levelPath(4)));

        // Premium skips ask again and advance on Ok.
        Persistence.setPremium();
        G.click("Canvas/HUD/Next");
        Assert.Equal(tr("askSkipNoAds"), G.text(Msg));
        G.click(Ok);
        Assert.True(G.shown(G.levelPath(5)));
        G.click("Canvas/HUD/Menu");
        G.click(Ok);
        // Prior from page 1 wraps to page 3, so lv(15) there is level 30 + 15 = 45. Skipping from
        // it offers another world, and Ok opens the world picker.
        G.click("Canvas/Levels/Prior");
        G.click(lv(15));
        G.click("Canvas/HUD/Next");
        Assert.Equal(tr("askSkipAnotherWorld"), G.text(Msg));
        G.click(Ok);
        Assert.True(G.shown("Canvas/Worlds"));
    }

    [Fact]
    public void MenuStopsAsksAndReturnsToLevelList()
    {
        start(1);
        G.openLevel("Earth", 2);
        G.click(Slot1);
        G.click(Action);
        // Menu during play first stops the level (PLAY again) and then asks before leaving.
        G.click("Canvas/HUD/Menu");
        Assert.Equal("PLAY", G.text(Action + "/Text"));
        Assert.Equal(tr("leaveLevel"), G.text(Msg));
        // Cancel keeps the level and hides the list; Ok leaves it, and the level and its placed
        // pieces are removed.
        G.click("Canvas/Dialog/Cancel");
        Assert.True(G.shown(G.levelPath(2)));
        Assert.False(G.shown("Canvas/Levels"));
        G.click("Canvas/HUD/Menu");
        G.click(Ok);
        Assert.True(G.shown("Canvas/Levels"));
        Assert.False(G.shown(G.levelPath(2)));
        Assert.False(G.shown("SandBox/Puzzles/wood(Clone)"));
        G.click("Canvas/Levels/Back");
        // A dialog shown directly also closes on Ok, and the list stays hidden.
        FormManager.instance.getDialog().showDialog(tr("yes"), (Sprite)null);
        G.click(Ok);
        Assert.False(G.shown("Canvas/Levels"));
    }

    [Fact]
    public void PremiumStoreDeclinesThenApprovedPurchaseSavesAndRefreshes()
    {
        G.start();
        Assert.True(G.shown("Canvas/Menu/Premium/Ads"));
        G.click("Canvas/Menu/Premium");
        // Buy without an approved purchase shows the error and leaves premium off.
        G.click("Canvas/DialogPremium/Buy");
        Assert.Equal(tr("premiumError"), G.text(Msg));
        Assert.False(Persistence.isPremium());
        G.click(Ok);
        G.click("Canvas/DialogPremium/Close");
        Assert.False(G.shown("Canvas/DialogPremium"));

        earthList();
        Assert.True(locked(15));
        G.click("Canvas/Levels/Premium");
        // The next purchase is approved, so Buy saves premium, turns ads off, confirms and closes
        // the dialog. The already-open list unlocks level 15 without being rebuilt.
        StoreStandIn.approveNextPurchase();
        G.click("Canvas/DialogPremium/Buy");
        Assert.True(Persistence.DataBase.isPremium());
        Assert.False(APP.instance.showAds);
        Assert.Equal(tr("premiumMsg"), G.text(Msg));
        Assert.False(G.shown("Canvas/DialogPremium"));
        Assert.False(locked(15));

        // After a restart the ads badge is gone, and Premium only shows the confirmation.
        G.newProcess();
        Scene.start();
        Assert.False(G.shown("Canvas/Menu/Premium/Ads"));
        G.click("Canvas/Menu/Premium");
        Assert.Equal(tr("premiumMsg"), G.text(Msg));
        Assert.False(G.shown("Canvas/DialogPremium"));
    }
}
