/*
 * End-to-end tests cover piece physics, the level creator, ads, sharing, translation, saved
 * progress and screenshots. The log helper captures Console.Out around an action, and tests count
 * or match tagged lines such as [ad], [share] and [OpenURL] in it. creator and place open a
 * level-creator session and drop rotated pieces into it for the physics tests. Simulated time
 * advances through TestGame.wait, contacts are forced with TestGame.hit, and velocities, positions
 * and gravity are compared within tolerances.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Ads;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PieceAndServiceJobTests
{
    static string log(Action run)
    {
        TextWriter old = Console.Out;
        StringWriter w = new StringWriter();
        Console.SetOut(w);
        // The old writer comes back in finally even if run throws, so a failing assertion does not
        // leave output redirected.
        try { run(); } finally { Console.SetOut(old); }
        return w.ToString();
    }

    /// <summary>
    /// Compares by distance with a 0.01 tolerance and reports both vectors when it fails.
    /// </summary>
    static void near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < 0.01f, expected + " != " + actual);

    /// <summary>
    /// Splitting gives one more piece than there are matches: "x[ad]y[ad]" splits into 3, so the
    /// count is 2.
    /// </summary>
    static int count(string s, string part) => s.Split(part).Length - 1;

    /// <summary>Interstitials per completion of level id, repeated n times (Repeat between).</summary>
    static string ads(int id, int n)
    {
        string r = "";
        for (int i = 0; i < n; i++)
        {
            // One digit per completion, so "001" means only the third completion showed an
            // interstitial.
            r += count(log(() => TestGame.complete(id, 1)), "[ad] interstitial");
            TestGame.click("Canvas/Report/Main/Repeat");
        }
        return r;
    }

    /// An interstitial on every 3rd completion, from level 4, not premium, at most one per 30 s.
    [Fact]
    public void interstitialAds()
    {
        TestGame.fresh();
        for (int id = 1; id <= 3; id++) Persistence.saveLevel(new Persistence.Level { id = id, strs = 1, ok = true });
        Scene.start();
        // The 30 s wait clears the time gap before level 3 runs, so level 3's zeros come from it
        // being below level 4.
        TestGame.wait(30);
        TestGame.openLevel("Earth", 3);
        Assert.Equal("000", ads(3, 3));
        TestGame.click("Canvas/HUD/Menu");
        TestGame.click("Canvas/Dialog/Ok");
        TestGame.click("Canvas/Levels/Pages/Page(Clone)/Level(Clone)[4]");
        // On level 4 the third completion shows an ad. The sixth is also a third one but falls
        // within 30 s of that ad, so it shows none.
        Assert.Equal("001000", ads(4, 6));
        Persistence.setPremium();
        // After another 30 s the time rule no longer applies, so the zeros come from premium.
        TestGame.wait(30);
        Assert.Equal("000", ads(4, 3));
    }

    /// The tutorial points at the slot, then at the solution place, then at PLAY; PLAY ends it.
    [Fact]
    public void tutorial()
    {
        TestGame.start();
        TestGame.openLevel("Earth", 1);
        string sol = TestGame.levelPath(1) + "/Solution";
        // The pointer starts on the slot, and the solution outlines stay hidden until the slot is
        // tapped.
        Assert.Equal(TestGame.find("Canvas/HUD/Slots/Slot(Clone)").transform.position, TestGame.find("Canvas/Tutorial/Slot").transform.position);
        Assert.False(TestGame.shown(sol));
        TestGame.click("Canvas/HUD/Slots/Slot(Clone)");
        Vector3 place = Camera.main.WorldToScreenPoint(TestGame.find(sol + "/wood").transform.position);
        Assert.False(TestGame.shown("Canvas/Tutorial/Slot"));
        Assert.Equal(place, TestGame.find("Canvas/Tutorial/Puzzle").transform.position);
        Assert.True(TestGame.shown(sol));
        // Dragging the piece from the origin onto the outline's screen place moves the pointer on
        // to PLAY.
        TestGame.press(Camera.main.WorldToScreenPoint(Vector3.zero), place);
        Assert.False(TestGame.shown("Canvas/Tutorial/Puzzle"));
        Assert.Equal(TestGame.find("Canvas/HUD/Action").transform.position, TestGame.find("Canvas/Tutorial/Play").transform.position);
        TestGame.click("Canvas/HUD/Action");
        Assert.False(TestGame.shown("Canvas/Tutorial"));
    }

    /// The level creator makes, loads, saves (counted inventory, outlines at the pieces), adds scenery and clears.
    [Fact]
    public void levelCreator()
    {
        TestGame.start();
        TestGame.click("Canvas/Menu/LevelCreator");
        LevelCreator lc = TestGame.get<LevelCreator>("LevelCreator");
        // A new level has no solution outlines and no pieces.
        lc.createLevel();
        Assert.Empty(lc.getLevel().getPuzzlesSolution());
        Assert.Equal(0, TestGame.find("SandBox/Puzzles").transform.childCount);

        lc.loadLevel();
        Puzzle[] pieces = TestGame.find("SandBox/Puzzles").GetComponentsInChildren<Puzzle>();
        // Loading places the level's pieces in order, with the trunk at its saved spot.
        Assert.Equal(new[] { Puzzle.TYPE.wood, Puzzle.TYPE.wood, Puzzle.TYPE.trunk }, Array.ConvertAll(pieces, p => p.type));
        Assert.Equal(new Vector3(1.5f, -1, 0), pieces[2].transform.position);
        Assert.Equal("100", TestGame.text("Canvas/HUD/Slots/Slot(Clone)[8]/Count"));
        Transform star = TestGame.find(TestGame.levelPath(3) + "/Esencials/Stars/Star1").transform;
        // In the creator, level elements follow a drag, unlike in play, where the star stays put.
        TestGame.press(Camera.main.WorldToScreenPoint(star.position), new Vector3(540, 1440, 0));
        Assert.Equal(new Vector3(0, 2.5f, 0), star.position);

        // The trunk is moved before saving, so its outline must be written at (1, 2, 0).
        pieces[2].transform.position = new Vector3(1, 2, 0);
        Level copy = lc.save();
        // Save groups pieces by type into counts in order of first appearance (wood ×2, trunk ×1)
        // and writes one outline per piece at its current position.
        Assert.Equal(new[] { (Puzzle.TYPE.wood, 2), (Puzzle.TYPE.trunk, 1) }, Array.ConvertAll(copy.puzzles, p => (p.type, p.count)));
        PuzzleSolution[] outlines = copy.getPuzzlesSolution();
        Assert.Equal(Array.ConvertAll(pieces, p => (p.type, p.transform.position)), Array.ConvertAll(outlines, o => (o.type, o.transform.position)));

        lc.addObjectToScene(new GameObject("Rock"));
        lc.createBlockScene(null);
        Transform elements = lc.getLevel().getElements();
        // The added object is cloned under Elements after Ground, and createBlockScene adds a
        // SceneElement. [1..] drops Elements itself, which GetComponentsInChildren includes first.
        Assert.Equal(new[] { "Ground", "Rock(Clone)", "SceneElement(Clone)" }, Array.ConvertAll(elements.GetComponentsInChildren<Transform>(), t => t.name)[1..]);

        lc.clear();
        // clear empties both the level and the pieces.
        Assert.Equal(0, TestGame.find("SandBox/Level").transform.childCount + TestGame.find("SandBox/Puzzles").transform.childCount);
    }

    /// <summary>Level creator opened from the menu on the given level (null: a new empty one).</summary>
    internal static LevelCreator creator(string level)
    {
        TestGame.start();
        TestGame.click("Canvas/Menu/LevelCreator");
        LevelCreator lc = TestGame.get<LevelCreator>("LevelCreator");
        if (level == null) lc.createLevel();
        else
        {
            // The level prefab is set on levelCarregar before loadLevel, which loads it.
            lc.levelCarregar = ((GameObject)Resources.Load(level)).GetComponent<Level>();
            lc.loadLevel();
        }
        return lc;
    }

    /// <summary>A slot tap (types in Puzzle.TYPE order from 1); the new piece.</summary>
    internal static Transform place(int slot, Vector3 right)
    {
        TestGame.click("Canvas/HUD/Slots/Slot(Clone)[" + slot + "]");
        Transform t = TestGame.find("SandBox/Puzzles").transform;
        // The newest piece is taken as the last child of the pieces container.
        t = t.GetChild(t.childCount - 1);
        // Setting right turns the piece so that its local x axis points along the given direction.
        t.right = right;
        return t;
    }

    /// Earth pieces: impulse along its right x2, tyre bounce and squash, scene element size.
    [Fact]
    public void earthPieces()
    {
        LevelCreator lc = creator(null);
        // The impulse faces −x, so hitting it sets the ball's x velocity to −2.
        Transform impulse = place(6, -Vector3.right);
        Transform tire = place(4, Vector3.right);
        tire.position = new Vector3(2, 0, 0);
        TestGame.click("Canvas/HUD/Action");
        Rigidbody2D ball = UnityEngine.Object.FindObjectOfType<Ball>().getRig();
        TestGame.hit("SandBox/Puzzles/impulse(Clone)");
        Assert.Equal(-2, ball.velocity.x, 0.01);
        ball.velocity = Vector2.zero;
        ball.transform.position = new Vector3(1, 0, 0);
        // The ball hits the tyre at x 2 from x 1, bounces back at −2 and squashes it; the scale is
        // back to 1 within 0.5 s.
        TestGame.hit("SandBox/Puzzles/tire(Clone)");
        Assert.Equal(-2, ball.velocity.x, 0.01);
        Assert.True(tire.localScale.x < 1);
        TestGame.wait(0.5f);
        Assert.Equal(Vector2.one, (Vector2)tire.localScale);

        lc.createBlockScene(null);
        SceneElement block = lc.getLevel().getElements().GetComponentInChildren<SceneElement>();
        // setSize sets the sprite size and the collider size together.
        block.setSize(new Vector2(3, 1));
        Assert.Equal((new Vector2(3, 1), new Vector2(3, 1)), (block.GetComponent<SpriteRenderer>().size, block.GetComponent<BoxCollider2D>().size));
    }

    /// Space pieces: gravity changers, rocket, planet orbit, meteor.
    [Fact]
    public void spacePieces()
    {
        creator("Levels/space/level_1");
        place(7, Vector3.up);
        place(8, Vector3.right);
        Transform meteor = TestGame.find("SandBox/Level/level_1(Clone)/Elements/Meteor").transform;
        Vector3 start = meteor.position;
        TestGame.click("Canvas/HUD/Action");
        Ball ball = UnityEngine.Object.FindObjectOfType<Ball>();
        ball.getRig().velocity = new Vector2(10, 0);
        // A gravity changer sets gravity 40 along its direction and halves the ball's speed, 10 to
        // 5. Changers [1] and [2] point gravity up and then left, and [1] again restores up.
        TestGame.hit("SandBox/Puzzles/gravityChanger(Clone)[1]");
        near(new Vector2(0, 40), Physics2D.gravity);
        Assert.Equal(5, ball.getRig().velocity.x, 0.01);
        TestGame.hit("SandBox/Puzzles/gravityChanger(Clone)[2]");
        near(new Vector2(-40, 0), Physics2D.gravity);
        TestGame.hit("SandBox/Puzzles/gravityChanger(Clone)[1]");
        near(new Vector2(0, 40), Physics2D.gravity);

        // The rocket carries the ball 3 units in 1 s on an attached ship, which is gone within 5.1
        // s in all.
        TestGame.hit("SandBox/Puzzles/rocket(Clone)");
        float x = ball.transform.position.x;
        TestGame.wait(1);
        Assert.Equal(3, ball.transform.position.x - x, 0.01);
        Assert.NotNull(ball.GetComponentInChildren<SpaceShip>());
        TestGame.wait(4.1f);
        Assert.Null(UnityEngine.Object.FindObjectOfType<SpaceShip>());
        // On the planet the ball settles 1.4 from (1.5, 2).
        TestGame.hit("SandBox/Level/level_1(Clone)/Elements/Planet");
        TestGame.wait(1);
        Assert.Equal(1.4f, Vector2.Distance(ball.transform.position, new Vector2(1.5f, 2)), 0.01);

        Assert.NotEqual(start, meteor.position);
        // The meteor moves during play, and STOP puts it back at its start.
        TestGame.click("Canvas/HUD/Action");
        Assert.Equal(start, meteor.position);
    }

    /// In space, an impulse launches the ball off a planet's orbit at the space force, 0.5 along its right.
    [Fact]
    public void impulseLaunchesOffOrbit()
    {
        creator("Levels/space/level_1");
        place(6, Vector3.right);
        TestGame.click("Canvas/HUD/Action");
        Ball ball = UnityEngine.Object.FindObjectOfType<Ball>();
        TestGame.hit("SandBox/Level/level_1(Clone)/Elements/Planet");
        TestGame.wait(0.5f);
        Assert.Equal(1.4f, Vector2.Distance(ball.transform.position, new Vector2(1.5f, 2)), 0.01);
        TestGame.hit("SandBox/Puzzles/impulse(Clone)");
        TestGame.wait(0.5f);
        // Leaving the orbit, the ball moves at 0.5 along x, and its x is 26 × 0.02 × 0.5 = 0.26
        // after the wait.
        Assert.Equal(0.5f, ball.getRig().velocity.x, 0.001);
        Assert.Equal(26 * 0.02f * 0.5f, ball.transform.position.x, 0.001);
    }

    static string[] texts(CultureInfo culture)
    {
        CultureInfo old = CultureInfo.CurrentUICulture;
        // The culture is set before TestGame.start and restored in finally, so only this start
        // sees it.
        CultureInfo.CurrentUICulture = culture;
        try
        {
            TestGame.start();
            string play = TestGame.text("Canvas/Menu/Play/Text");
            TestGame.click("Canvas/Menu/Play");
            TestGame.click("Canvas/Worlds/Earth");
            // On a fresh save level 2 is locked, so the dialog message is the locked-level text.
            TestGame.click("Canvas/Levels/Pages/Page(Clone)/Level(Clone)[2]");
            return new[] { play, TestGame.text("Canvas/Dialog/Message") };
        }
        finally { CultureInfo.CurrentUICulture = old; }
    }

    /// Labels and dialogs in the system language from the dictionary, English otherwise.
    [Fact]
    public void translation()
    {
        // A culture in the dictionary gets its own texts, and the invariant culture falls back to
        // English.
        Assert.Equal(new[] { "Jogar", "Termine a fase anterior para abrir esta." }, texts(new CultureInfo("pt-BR")));
        Assert.Equal(new[] { "Play", "Finish the previous level to open this one." }, texts(CultureInfo.InvariantCulture));
    }

    /// The menu shares the store link after 0.5 s; rate opens it and is remembered across a restart.
    [Fact]
    public void shareAndRate()
    {
        TestGame.start();
        string link = APP.instance.getLinkStore();
        // Nothing is shared by 0.4 s; the share line appears by 0.5 s.
        Assert.DoesNotContain("[share]", log(() => { TestGame.click("Canvas/Menu/Share"); TestGame.wait(0.4f); }));
        Assert.Contains("[share] Gravitysics | " + link, log(() => TestGame.wait(0.1f)));
        Assert.Contains("[OpenURL] " + link, log(() => TestGame.click("Canvas/Menu/Rate")));
        TestGame.newProcess();
        // The rated flag is still set after a restart.
        Assert.True(Persistence.getRated());
    }

    /// Stars and premium survive a restart; an old last-level save migrates once, never over a newer record.
    [Fact]
    public void savedProgress()
    {
        TestGame.fresh();
        Assert.False(Persistence.playerHasCompletedALevel());
        // A value under the old last_level key is moved into the database on the next process
        // start.
        PlayerPrefs.SetInt("last_level", 7);
        TestGame.newProcess();
        Assert.Equal(7, Persistence.DataBase.getLastLevelPlayed().id);
        Scene.start();
        TestGame.openLevel("Earth", 1);
        TestGame.complete(1, 2);
        Persistence.setPremium();
        TestGame.newProcess();
        Scene.start();
        // After level 1 is completed and the game restarted, the last level reads 1, and the old
        // key's 7 does not come back.
        Assert.Equal(1, Persistence.DataBase.getLastLevelPlayed().id);
        Assert.False(TestGame.shown("Canvas/Menu/Premium/Ads"));
        TestGame.click("Canvas/Menu/Play");
        TestGame.click("Canvas/Worlds/Earth");
        string stars = "Canvas/Levels/Pages/Page(Clone)/Level(Clone)[1]/Stars/Star";
        // Level 1 saved with 2 stars lights Star1 and Star2 only.
        Assert.Equal(new[] { true, true, false }, new[] { 1, 2, 3 }.Select(i => TestGame.get<Image>(stars + i).enabled));
    }

    class Events : GameAdsEvents
    {
        /// <summary>
        /// One letter per callback, in call order.
        /// </summary>
        public string s = "";
        public void onShow() => s += "o";
        public void OnAdRewarded() => s += "r";
        public void OnClose() => s += "c";
        public void OnFailedToLoad() => s += "f";
    }

    /// The ad wrappers call their callbacks (opened, rewarded, closed; failed when loads fail).
    [Fact]
    public void adWrappers()
    {
        TestGame.fresh();
        string s = "";
        // Each wrapper's callbacks add its prefix and a letter: o opened, r rewarded, c closed, f
        // failed.
        AdsEvents ev(string n) => new AdsEvents { onOpened = () => s += n + "o ", onRewarded = () => s += n + "r ", onClosed = () => s += n + "c ", onFailed = () => s += n + "f " };
        AdBanner banner = new AdBanner("b", ev("b"), AdSize.Banner, AdPosition.Bottom);
        banner.request();
        banner.show();
        AdInterstitial inter = new AdInterstitial("i", ev("i"), 30);
        inter.request();
        inter.show();
        AdRewarded rewarded = new AdRewarded("r", ev("r"), 0);
        rewarded.request();
        rewarded.show();
        // The banner adds nothing to s; the interstitial opens and closes; the rewarded ad opens,
        // rewards and closes.
        Assert.Equal("io ic ro rr rc ", s);

        Events events = new Events();
        GameAdVideo video = new GameAdVideo(events);
        GameAdVideoReward reward = new GameAdVideoReward();
        string got = "";
        reward.show(() => got += "R", () => got += "F");
        // With loads failing, the later requests call onFailed, adding "rf" and "if". The
        // game-level wrappers record "orcf", and the reward call runs both R and F.
        AdNetworkStandIn.failLoads = true;
        video.request();
        inter.request();
        Assert.Equal(("orcf", "RF"), (events.s, got));
        Assert.Equal("io ic ro rr rc ro rr rc rf if ", s);
    }

    /// A screenshot taken in a running scene has the screen's size and saves as a JPEG.
    [Fact]
    public void screenshot()
    {
        TestGame.start();
        // The resolution is set before capture, so the image must be 64×48.
        Screen.SetResolution(64, 48, false);
        Communs.ScreenShotMaker maker = new Communs.ScreenShotMaker();
        TestGame.get<GameManager>("GameManager").StartCoroutine(maker.screenshot());
        Host.Frame();
        // The coroutine finishes within one frame.
        Assert.True(maker.isDone);
        Assert.Equal((64, 48), (maker.getImage().width, maker.getImage().height));
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".jpg");
        maker.save(path);
        // JPEG files begin with the bytes FF D8.
        Assert.Equal(new byte[] { 0xFF, 0xD8 }, File.ReadAllBytes(path)[..2]);
        File.Delete(path);
    }

    /// Both ShareUtils share text, and a file with text.
    [Fact]
    public void shareUtils()
    {
        TestGame.fresh();
        string s = log(() =>
        {
            Communs.ShareUtils.share("a", "b");
            Communs.ShareUtils.share("f.jpg", "c", "d");
            utils.ShareUtils.share("e", "f");
            utils.ShareUtils.share("g.jpg", "h", "i");
        });
        // Both ShareUtils write the same format; with a file, the path comes last, after the text.
        Assert.Equal(new[] { "[share] a | b", "[share] c | d | f.jpg", "[share] e | f", "[share] h | i | g.jpg" }, s.Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
    }

    /// TestB steers the bird at 2 units/s turning toward the tangent, space pushes it; BirdOrbit faces the planet.
    [Fact]
    public void birdOrbit()
    {
        TestGame.fresh();
        // Play mode lets TestB and BirdOrbit run their updates.
        Host.Play();
        GameObject planet = new GameObject("Planet");
        Transform bird = new GameObject("Bird").transform;
        bird.position = new Vector3(3, 0, 0);
        Rigidbody2D body = bird.gameObject.AddComponent<Rigidbody2D>();
        // With gravity scale 0, only TestB moves the bird.
        body.gravityScale = 0;
        planet.AddComponent<TestB>().bird = bird;
        BirdOrbit orbit = new GameObject("Bird2").AddComponent<BirdOrbit>();
        orbit.transform.position = new Vector3(0, 3, 0);
        orbit.planet = planet.transform;
        TestGame.wait(0.5f);
        // Bird2 sits above the planet at (0, 3), so its forward axis points down at the planet.
        near(-Vector3.up, orbit.transform.rotation * Vector3.forward);
        Assert.Equal(2, body.velocity.magnitude, 0.001);
        // The bird moves at 2 along its right, which has turned downward toward the tangent.
        near(bird.right * 2, body.velocity);
        Assert.True(bird.right.y < -0.1f);
        Input.SetKey(KeyCode.Space);
        Host.Frame();
        // Holding space adds speed, 2 to 2.02 after one frame.
        Assert.Equal(2.02, body.velocity.magnitude, 0.001);
    }
}
