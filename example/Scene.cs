// The example host's scene: builds in code what the Unity scene and prefab files would hold.
//
// Scene object paths (for `click`/`call`/`hit`; a segment "Name[n]" is the n-th active child of
// that name, counting from 1; placed pieces, pages, level buttons and slots are "(Clone)"s):
//   Main Camera, GameManager, EditorGame, LevelCreator (inactive; a new level gets ID 46, the level
//   to load is earth's level_3), SolutionsPrefs, SoundClick, level_N (a level copy the creator saved)
//   SandBox/Puzzles/<type>(Clone)                       placed pieces
//   SandBox/Level/level_N(Clone)                        the loaded level, with
//     Elements/Ground (earth) | Elements/Planet, Elements/Meteor (space)
//     Esencials/BallGuide, Esencials/Ball(Clone), Esencials/Stars/Star1..Star3, Esencials/Flag(/Display)
//     Solution/<type>                                   solution outlines (hidden until shown)
//   Canvas/HUD/Slots/Slot(Clone)[n], Canvas/HUD/Action, Canvas/HUD/Solution(/hint_solution),
//   Canvas/HUD/Next, Canvas/HUD/Menu
//   Canvas/Tutorial/Slot, Canvas/Tutorial/Puzzle, Canvas/Tutorial/Play
//   Canvas/EditorSelectable/Delete
//   Canvas/Menu/Play, Share, Rate, LevelCreator, Premium(/Ads)
//   Canvas/Worlds/Title, Canvas/Worlds/Earth, Canvas/Worlds/Space (each: Name, Band/Needed, Stars/Text, Lock)
//   Canvas/Levels/Title, Pages/Page(Clone)/Level(Clone)[n], PageDisplay, Prior, Next, Back, CreateLevel, Premium
//   Canvas/Report/Congrats/Text, Canvas/Report/Main/Number, Star1..Star3, Next, Repeat, Levels,
//     Continue, Share, RateShare (looks Rate, Share)
//   Canvas/Dialog/Message, Ok, Cancel
//   Canvas/DialogPremium/Buy, Close
//   Canvas/FormManager
// Assets (Resources paths): Levels/earth/level_1..45, Levels/space/level_1..45, LevelEmpty/level_empty,
//   Puzzles/<type>, Prefabs/Ball, Prefabs/SpaceShip, Prefabs/Page, Prefabs/Level, Prefabs/Slot,
//   Prefabs/SceneElement.
using System;
using Translator;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Worlds = GameManager.Worlds;
using TYPE = Puzzle.TYPE;

public static class Scene
{
    /// <summary>Levels per world: GameManager's defaults, which the scene keeps.</summary>
    public const int earthLevels = 45, spaceLevels = 45;

    /// <summary>Registers the scene, adds the assets, loads and plays it, and runs one frame.</summary>
    public static void start()
    {
        // build is registered first but reads assets such as Prefabs/SceneElement and
        // Levels/earth/level_3 only when the scene loads, so addAssets must run before LoadScene.
        Host.AddScene(build);
        addAssets();
        Host.LoadScene(0);
        Host.Play();
        // One frame after play, so the scene's first frame has run before the first typed command.
        Host.Frame();
    }

    // ---------- assets (prefabs and levels) ----------

    public static void addAssets()
    {
        GameObject ball = obj("Ball", null, 0, 0);
        ball.tag = "ball";
        ball.AddComponent<Rigidbody2D>();
        ball.AddComponent<CircleCollider2D>().radius = 0.3f;
        ball.AddComponent<SpriteRenderer>();
        ball.AddComponent<Ball>();
        Host.AddAsset("Prefabs/Ball", ball);

        GameObject ship = obj("SpaceShip", null, 0, 0);
        ship.AddComponent<SpriteRenderer>();
        ship.AddComponent<SpaceShip>();
        Host.AddAsset("Prefabs/SpaceShip", ship);

        // One prefab per Puzzle.TYPE value, at Resources path "Puzzles/<type>"; each gets the
        // SpaceShip prefab's component so a rocket can reference it.
        foreach (TYPE type in Enum.GetValues(typeof(TYPE)))
        {
            Host.AddAsset("Puzzles/" + type, piece(type, ship.GetComponent<SpaceShip>()));
        }

        GameObject element = obj("SceneElement", null, 0, 0);
        element.AddComponent<SpriteRenderer>();
        element.AddComponent<BoxCollider2D>();
        element.AddComponent<SceneElement>();
        Host.AddAsset("Prefabs/SceneElement", element);

        // The level button prefab: a Button with a background Image, a "Text" label, a "Lock"
        // image and a "Stars" panel holding Star1..Star3 images.
        GameObject levelButton = ui("Level", null);
        ButtonLevelUI buttonLevel = levelButton.AddComponent<ButtonLevelUI>();
        levelButton.AddComponent<Button>();
        buttonLevel.bg = levelButton.AddComponent<Image>();
        buttonLevel.txtLevel = text("Text", levelButton.transform, "1", null);
        buttonLevel.imgLock = ui("Lock", levelButton.transform).AddComponent<Image>();
        buttonLevel.panelStars = (RectTransform)ui("Stars", levelButton.transform).transform;
        buttonLevel.starsActive = new Image[3];
        for (int i = 0; i < 3; i++)
        {
            buttonLevel.starsActive[i] = ui("Star" + (i + 1), buttonLevel.panelStars).AddComponent<Image>();
        }
        Host.AddAsset("Prefabs/Level", levelButton);

        GameObject page = ui("Page", null);
        PageUI pageUI = page.AddComponent<PageUI>();
        pageUI.levelsContainer = (RectTransform)page.transform;
        // Pages point at the Level prefab's ButtonLevelUI, so each page builds its level buttons
        // from that asset.
        pageUI.prefabButtonLevelUI = buttonLevel;
        Host.AddAsset("Prefabs/Page", page);

        GameObject slot = ui("Slot", null);
        SlotPuzzle slotPuzzle = slot.AddComponent<SlotPuzzle>();
        slotPuzzle.button = slot.AddComponent<Button>();
        // A persistent listener is part of the prefab's button, so each Slot clone has its OnClick
        // binding too.
        slotPuzzle.button.onClick.AddPersistentListener(slotPuzzle, "OnClick");
        slot.AddComponent<CanvasGroup>();
        slot.AddComponent<Outline>();
        slotPuzzle.icon = ui("Icon", slot.transform).AddComponent<Image>();
        slotPuzzle.txtCount = text("Count", slot.transform, "0", null);
        Host.AddAsset("Prefabs/Slot", slot);

        Ball ballPrefab = ball.GetComponent<Ball>();
        // The empty level has ID 0 in earth, no stars, no puzzles and no ground or planet, as
        // built by level with empty set.
        Host.AddAsset("LevelEmpty/level_empty", level("level_empty", Worlds.earth, 0, ballPrefab, true).gameObject);
        foreach (Worlds world in new[] { Worlds.earth, Worlds.space })
        {
            // Ids 1 through 45 per world give paths from Levels/earth/level_1 to
            // Levels/space/level_45: 90 levels plus level_empty.
            for (int id = 1; id <= (world == Worlds.earth ? earthLevels : spaceLevels); id++)
            {
                Host.AddAsset("Levels/" + world + "/level_" + id, level("level_" + id, world, id, ballPrefab, false).gameObject);
            }
        }
    }

    /// <summary>One piece prefab per type, with the class that type uses.</summary>
    static GameObject piece(TYPE type, SpaceShip ship)
    {
        GameObject go = obj(type.ToString(), null, 0, 0);
        // The root carries the outlined SpriteRenderer; the tire and impulse pieces add an
        // outlined child as well.
        outlined(go);
        Puzzle puzzle;
        switch (type)
        {
            case TYPE.metal: puzzle = go.AddComponent<Metal>(); break;
            case TYPE.triangle_wood: puzzle = go.AddComponent<Triangle>(); break;
            case TYPE.tire:
                Tire tire = go.AddComponent<Tire>();
                tire.spriteRenderer = outlined(obj("Sprite", go.transform, 0, 0));
                puzzle = tire;
                break;
            case TYPE.impulse:
                go.AddComponent<Animator>();
                outlined(obj("Arrow", go.transform, 0, 0));
                Impulse impulse = go.AddComponent<Impulse>();
                impulse.earth_color = new Color(1f, 0.6f, 0.1f, 1f);
                impulse.space_color = new Color(0.3f, 0.9f, 1f, 1f);
                puzzle = impulse;
                break;
            case TYPE.gravityChanger:
                go.AddComponent<Animator>();
                puzzle = go.AddComponent<GravityChanger>();
                break;
            case TYPE.rocket:
                Rocket rocket = go.AddComponent<Rocket>();
                rocket.prefSpaceShip = ship;
                puzzle = rocket;
                break;
            // Any type not listed above, such as wood and trunk, uses Retangle.
            default: puzzle = go.AddComponent<Retangle>(); break;
        }
        // Type is set on whichever Puzzle subclass the switch added.
        puzzle.type = type;
        // Trigger pieces have no body: a dynamic trigger would fall through the level on play.
        bool trigger = type == TYPE.impulse || type == TYPE.rocket || type == TYPE.gravityChanger;
        if (!trigger) go.AddComponent<Rigidbody2D>();
        if (type == TYPE.tire)
        {
            go.AddComponent<CircleCollider2D>().radius = 0.5f;
        }
        else
        {
            BoxCollider2D box = go.AddComponent<BoxCollider2D>();
            // Box sizes: wood and metal 2 by 0.3, trunk 3 by 0.5, every other boxed type 1 by 1
            // (for example triangle_wood, impulse, rocket, gravityChanger).
            box.size = type == TYPE.wood || type == TYPE.metal ? new Vector2(2f, 0.3f) : type == TYPE.trunk ? new Vector2(3f, 0.5f) : Vector2.one;
            // Only impulse, rocket and gravityChanger get a trigger box, matching the pieces left
            // without a Rigidbody2D above.
            box.isTrigger = trigger;
        }
        return go;
    }

    /// <summary>
    /// A level prefab: the same layout for every level, inside the view of the default portrait
    /// screen (x -2.8..2.8, y -5..5): ball guide at (-2,3), three stars on the line to the flag at
    /// (2,-3); the inventory and its solution vary with the level number.
    /// </summary>
    static Level level(string name, Worlds world, int id, Ball ball, bool empty)
    {
        GameObject root = obj(name, null, 0, 0);
        Level level = root.AddComponent<Level>();
        LevelSettings settings = root.AddComponent<LevelSettings>();
        // Space levels get a dark blue sky with white text; earth a light blue sky with dark text.
        settings.skyColor = world == Worlds.space ? new Color(0.05f, 0.05f, 0.2f, 1f) : new Color(0.55f, 0.8f, 1f, 1f);
        settings.textColor = world == Worlds.space ? Color.white : new Color(0.2f, 0.2f, 0.3f, 1f);
        level.ID = id;
        level.world = world;
        // Only earth level 1 is a tutorial; the empty level never is, although it is also an earth
        // level.
        level.isTutorial = !empty && world == Worlds.earth && id == 1;

        // The root's children are Elements, Esencials and Solution; the level's solution field
        // keeps the last of them.
        Transform elements = obj("Elements", root.transform, 0, 0).transform;
        Transform esencials = obj("Esencials", root.transform, 0, 0).transform;
        level.solution = obj("Solution", root.transform, 0, 0).transform;

        level.ballGuide = obj("BallGuide", esencials, -2, 3).AddComponent<BallGuide>();
        level.ballGuide.prefabBall = ball;
        level.starsLevel = obj("Stars", esencials, 0, 0).AddComponent<StarsLevel>();
        // Stars at (-1, 1.5), (0, 0) and (1, -1.5) lie on the line from the guide at (-2, 3) to
        // the flag at (2, -3), each step being (1, -1.5); an empty level gets an empty star array.
        level.starsLevel.stars = empty ? new Star[0] : new[] { star(1, level.starsLevel.transform, -1, 1.5f), star(2, level.starsLevel.transform, 0, 0), star(3, level.starsLevel.transform, 1, -1.5f) };

        GameObject flag = obj("Flag", esencials, 2, -3);
        flag.AddComponent<SpriteRenderer>();
        flag.AddComponent<BoxCollider2D>().isTrigger = true;
        level.flagLevel = flag.AddComponent<Flag>();
        // The display sits one unit above the flag, at world (2, -2), drawn on sorting layer
        // "Game" at order 10.
        GameObject display = obj("Display", flag.transform, 0, 1);
        display.AddComponent<TextMesh>();
        display.AddComponent<MeshRenderer>();
        LevelDisplay2D levelDisplay = display.AddComponent<LevelDisplay2D>();
        levelDisplay.sortingLayerName = "Game";
        levelDisplay.SortingOrder = 10;
        level.flagLevel.levelDisplay = levelDisplay;

        // The empty level stops here: it has the guide, stars and flag, but no ground, planet,
        // inventory entries or solution outlines.
        if (empty)
        {
            level.puzzles = new Level.PuzzleLevel[0];
            return level;
        }

        if (world == Worlds.earth)
        {
            // Earth ground centred at y -4.5 with a 6 by 1 box, so it spans x -3..3 and y -5..-4,
            // the bottom of the view.
            GameObject ground = obj("Ground", elements, 0, -4.5f);
            ground.AddComponent<SpriteRenderer>();
            ground.AddComponent<BoxCollider2D>().size = new Vector2(6, 1);
        }
        else
        {
            // Space puts a planet at (1.5, 2) with a trigger area of radius 1, and a meteor at (2,
            // 4) with a body and a solid circle of radius 0.5.
            GameObject planet = obj("Planet", elements, 1.5f, 2);
            planet.AddComponent<SpriteRenderer>();
            CircleCollider2D area = planet.AddComponent<CircleCollider2D>();
            area.radius = 1;
            area.isTrigger = true;
            planet.AddComponent<SpacePlanet>();
            GameObject meteor = obj("Meteor", elements, 2, 4);
            meteor.AddComponent<SpriteRenderer>();
            meteor.AddComponent<Rigidbody2D>();
            meteor.AddComponent<CircleCollider2D>().radius = 0.5f;
            meteor.AddComponent<Meteor>();
        }

        // Five extra piece types per world; the level number picks one of them below.
        TYPE[] extras = world == Worlds.earth
            ? new[] { TYPE.metal, TYPE.triangle_wood, TYPE.tire, TYPE.trunk, TYPE.impulse }
            : new[] { TYPE.rocket, TYPE.gravityChanger, TYPE.impulse, TYPE.tire, TYPE.metal };
        // Non-tutorial levels: wood with count 1 + id % 2, plus one extras[id % 5]; for example id
        // 3 gives 2 wood and trunk on earth, or tire in space, and id 4 gives 1 wood and impulse
        // on earth, or metal in space.
        level.puzzles = level.isTutorial
            ? new[] { new Level.PuzzleLevel { type = TYPE.wood, count = 1 } }
            : new[] { new Level.PuzzleLevel { type = TYPE.wood, count = 1 + id % 2 }, new Level.PuzzleLevel { type = extras[id % extras.Length], count = 1 } };
        // k runs across all inventory entries, so outlines line up at x = -1.5 + 1.5k, y -1; id 3
        // on earth puts two woods at -1.5 and 0 and the trunk at 1.5.
        int k = 0;
        foreach (Level.PuzzleLevel p in level.puzzles)
        {
            for (int i = 0; i < p.count; i++, k++)
            {
                GameObject outline = obj(p.type.ToString(), level.solution, -1.5f + 1.5f * k, -1);
                outline.AddComponent<SpriteRenderer>();
                outline.AddComponent<PuzzleSolution>().type = p.type;
            }
        }
        return level;
    }

    static Star star(int n, Transform parent, float x, float y)
    {
        // Each star has an AudioSource, a trigger circle of radius 0.4 and a child "Sprite"
        // renderer.
        GameObject go = obj("Star" + n, parent, x, y);
        go.AddComponent<AudioSource>();
        CircleCollider2D area = go.AddComponent<CircleCollider2D>();
        area.radius = 0.4f;
        area.isTrigger = true;
        obj("Sprite", go.transform, 0, 0).AddComponent<SpriteRenderer>();
        return go.AddComponent<Star>();
    }

    // ---------- the scene ----------

    public static void build()
    {
        GameObject cameraObject = obj("Main Camera", null, 0, 0);
        // The camera sits at z -10 looking at the z 0 plane; orthographic size 5 makes the view 10
        // units tall, the y -5..5 range the levels are laid out for.
        cameraObject.transform.position = new Vector3(0, 0, -10);
        cameraObject.tag = "MainCamera";
        cameraObject.AddComponent<Camera>().orthographicSize = 5;

        GameObject gmObject = obj("GameManager", null, 0, 0);
        GameManager gm = gmObject.AddComponent<GameManager>();
        // GameManager's own AudioSource holds the level_completed clip; the three star clips go to
        // fields.
        gmObject.AddComponent<AudioSource>().clip = clip("level_completed");
        gm.clip_collect_star_1 = clip("star_1");
        gm.clip_collect_star_2 = clip("star_2");
        gm.clip_collect_star_3 = clip("star_3");
        gm.fontDefault = new Font { name = "Default" };
        gm.colorWorld_earth = new Color(0.3f, 0.7f, 0.3f, 1f);
        gm.colorWorld_space = new Color(0.3f, 0.3f, 0.8f, 1f);
        gm.idTitleWorld_earth = "world_earth";
        gm.idTitleWorld_space = "world_space";
        gm.earth_levels_count = earthLevels;
        gm.space_levels_count = spaceLevels;
        // Space needs 100 stars, out of at most 135 from 45 earth levels of three stars each.
        gm.space_stars_needed = 100;

        GameObject sandObject = obj("SandBox", null, 0, 0);
        SandBox sandbox = sandObject.AddComponent<SandBox>();
        // Placed pieces go under SandBox/Puzzles and the loaded level under SandBox/Level.
        sandbox.puzzlesTransform = obj("Puzzles", sandObject.transform, 0, 0).transform;
        sandbox.level = obj("Level", sandObject.transform, 0, 0).transform;
        gm.sandbox = sandbox;

        EditorGame editor = obj("EditorGame", null, 0, 0).AddComponent<EditorGame>();
        gm.editorGame = editor;

        GameObject creatorObject = obj("LevelCreator", null, 0, 0);
        LevelCreator creator = creatorObject.AddComponent<LevelCreator>();
        creator.prefabSceneElement = asset<SceneElement>("Prefabs/SceneElement");
        // A new level from the creator gets ID 46, one past the last earth level.
        creator.ID = earthLevels + 1;
        // The level to load is read from the earth level_3 asset, which addAssets must already
        // have added.
        creator.levelCarregar = asset<Level>("Levels/earth/level_3");
        // The creator starts inactive; the menu and level form hold references to it.
        creatorObject.SetActive(false);

        SolutionsPrefs prefs = obj("SolutionsPrefs", null, 0, 0).AddComponent<SolutionsPrefs>();
        prefs.color_earth = new Color(1f, 1f, 1f, 0.5f);
        prefs.color_space = new Color(0.6f, 0.9f, 1f, 0.5f);
        prefs.sortingLayer = "Solution";

        GameObject soundObject = obj("SoundClick", null, 0, 0);
        soundObject.AddComponent<AudioSource>().clip = clip("click");
        soundObject.AddComponent<SoundClick>();

        Transform canvas = ui("Canvas", null).transform;
        // UI positions set by place below are offsets from this point.
        canvas.position = new Vector3(540, 960, 0);

        // HUD (first child: drawn under the forms)
        HUD hud = ui("HUD", canvas).AddComponent<HUD>();
        // Slots at the bottom left; the slot prefab comes from the assets.
        hud.slotsUi = place(ui("Slots", hud.transform), -300, -820).AddComponent<SlotsUI>();
        hud.slotsUi.prefab_SlotUi = asset<SlotPuzzle>("Prefabs/Slot");
        hud.slotsUi.color = new Color(1f, 0.6f, 0.1f, 1f);
        // The Action button calls GameManager.OnClickAction; its ButtonActionUi is shared by the
        // HUD and the GameManager.
        Button action = button("Action", hud.transform, null, null, gm, "OnClickAction");
        place(action.gameObject, 400, -820);
        ButtonActionUi buttonAction = action.gameObject.AddComponent<ButtonActionUi>();
        buttonAction.bg = action.gameObject.AddComponent<Image>();
        buttonAction.icon = ui("Icon", action.transform).AddComponent<Image>();
        buttonAction.text = text("Text", action.transform, "PLAY", null);
        buttonAction.colorPlay = new Color(0.2f, 0.8f, 0.2f, 1f);
        buttonAction.colorStop = new Color(0.9f, 0.2f, 0.2f, 1f);
        hud.buttonAction = buttonAction;
        gm.btnAction = buttonAction;
        // The Solution button calls the HUD; its hint child starts inactive.
        hud.btnSolution = button("Solution", hud.transform, "?", null, hud, "OnClickSolution");
        place(hud.btnSolution.gameObject, 400, 820);
        hud.btnSolution.gameObject.AddComponent<Animator>();
        GameObject hint = ui("hint_solution", hud.btnSolution.transform);
        text("Text", hint.transform, "hint_solution", "hint_solution");
        hint.SetActive(false);
        hud.btnNext = button("Next", hud.transform, ">>", null, gm, "OnClickSkip");
        place(hud.btnNext.gameObject, 250, 820);
        hud.btnMenu = button("Menu", hud.transform, "||", null, hud, "OnClickMenu");
        place(hud.btnMenu.gameObject, -400, 820);

        // Tutorial: active at load so its Awake registers the steps; the steps show one by one.
        Tutorial tutorial = ui("Tutorial", canvas).AddComponent<Tutorial>();
        // Step indices 0, 1 and 2 match their order, and their text ids are
        // tutorial_1..tutorial_3.
        tutorial.steps = new TutorialStep[]
        {
            step<TutorialStepSlotPuzzle>("Slot", tutorial.transform, 0),
            step<TutorialStepPuzzle>("Puzzle", tutorial.transform, 1),
            step<TutorialStepButtonPlay>("Play", tutorial.transform, 2),
        };
        gm.tutorial = tutorial;

        // The selection handle
        GameObject handle = ui("EditorSelectable", canvas);
        handle.AddComponent<Image>();
        editor.editorSelectable = handle.AddComponent<EditorSelectable>();
        button("Delete", handle.transform, "X", null, editor, "OnClickDelete");
        handle.SetActive(false);

        // Menu
        GameObject menuObject = ui("Menu", canvas);
        MenuInicialForm menu = menuObject.AddComponent<MenuInicialForm>();
        // FormManager is made now because the Play button needs it as its target; it is moved
        // under the Canvas only at the end.
        FormManager fm = ui("FormManager", null).AddComponent<FormManager>();
        button("Play", menuObject.transform, "play", "play", fm, "showWorlds");
        button("Share", menuObject.transform, "share", "share", menu, "OnClickShare");
        menu.btnRate = button("Rate", menuObject.transform, "rate", "rate", menu, "OnClickRate");
        menu.btnLevelCreator = button("LevelCreator", menuObject.transform, "level_creator", "level_creator", menu, "OnClickLevelCreator");
        // The menu's premium button calls GameManager.OnClickPremium, while the levels form's one
        // calls LevelForm.OnClickPremium.
        premium(menuObject.transform, gm, "OnClickPremium");
        menu.levelcreator = creator;

        // Worlds
        GameObject worldsObject = ui("Worlds", canvas);
        WorldsForm worlds = worldsObject.AddComponent<WorldsForm>();
        text("Title", worldsObject.transform, "worlds", "worlds");
        worlds.worlds = new[] { world("Earth", worldsObject.transform, Worlds.earth, "world_earth"), world("Space", worldsObject.transform, Worlds.space, "world_space") };
        // Of the forms, only the Menu stays active at load; Worlds, Levels, Report, Dialog and
        // DialogPremium all start inactive.
        worldsObject.SetActive(false);

        // Levels
        GameObject levelsObject = ui("Levels", canvas);
        LevelForm levels = levelsObject.AddComponent<LevelForm>();
        levels.txtTitle = text("Title", levelsObject.transform, "", null);
        levels.levelCreator = creator;
        levels.pref_pageModel = asset<PageUI>("Prefabs/Page");
        levels.container_pages = (RectTransform)ui("Pages", levelsObject.transform).transform;
        levels.txtPagesDisplay = text("PageDisplay", levelsObject.transform, "1/1", null);
        levels.btnPrior = button("Prior", levelsObject.transform, "<", null, levels, "OnClickPrior");
        levels.btnNext = button("Next", levelsObject.transform, ">", null, levels, "OnClickNext");
        button("Back", levelsObject.transform, "<<", null, levels, "OnClickBack");
        button("CreateLevel", levelsObject.transform, "level_creator", "level_creator", levels, "OnClickCreateLevel");
        premium(levelsObject.transform, levels, "OnClickPremium");
        // A swipe left goes to the next page and a swipe right to the prior one, the same handlers
        // as the arrow buttons.
        SwipeTouch swipe = levelsObject.AddComponent<SwipeTouch>();
        swipe.onSwipeLeft = new UnityEvent();
        swipe.onSwipeRight = new UnityEvent();
        swipe.onSwipeLeft.AddPersistentListener(levels, "OnClickNext");
        swipe.onSwipeRight.AddPersistentListener(levels, "OnClickPrior");
        levelsObject.SetActive(false);

        // Report
        GameObject reportObject = ui("Report", canvas);
        ReportForm report = reportObject.AddComponent<ReportForm>();
        reportObject.AddComponent<AudioSource>();
        report.clip_won = clip("won");
        GameObject congrats = ui("Congrats", reportObject.transform);
        report.congratsForm = congrats.AddComponent<CongratsForm>();
        report.congratsForm.txtCongrats = text("Text", congrats.transform, "", null);
        // Congrats starts hidden; Main holds the number, the stars and the buttons.
        congrats.SetActive(false);
        Transform main = ui("Main", reportObject.transform).transform;
        report.mainForm = main.gameObject;
        report.txtNumber = text("Number", main, "", null);
        report.stars = new[] { ui("Star1", main).AddComponent<Image>(), ui("Star2", main).AddComponent<Image>(), ui("Star3", main).AddComponent<Image>() };
        report.colorStarActive = new Color(1f, 0.85f, 0.1f, 1f);
        report.colorStarInactive = new Color(0.4f, 0.4f, 0.4f, 1f);
        button("Next", main, "next_level", "next_level", report, "OnClickNextLevel");
        button("Repeat", main, "repeat", "repeat", report, "OnClickRepeatLevel");
        // Levels has two listeners, called in the order added: ReportForm.OnClickLevels, then
        // GameManager.OnClickLevels.
        button("Levels", main, "levels", "levels", report, "OnClickLevels").onClick.AddPersistentListener(gm, "OnClickLevels");
        button("Continue", main, "continue", "continue", report, "OnClickContinue");
        button("Share", main, "share", "share", report, "OnClickShare");
        // RateShare has no label of its own; it has two looks, Rate and Share, each with its own
        // text.
        Button rateShare = button("RateShare", main, null, null, report, "OnClickRateShare");
        report.btnRateShare = rateShare.gameObject.AddComponent<ButtonRateShare>();
        report.btnRateShare.rateLook = ui("Rate", rateShare.transform);
        text("Text", report.btnRateShare.rateLook.transform, "rate", "rate");
        report.btnRateShare.shareLook = ui("Share", rateShare.transform);
        text("Text", report.btnRateShare.shareLook.transform, "share", "share");
        reportObject.SetActive(false);

        // Dialog
        GameObject dialogObject = ui("Dialog", canvas);
        Dialog dialog = dialogObject.AddComponent<Dialog>();
        dialog.image = dialogObject.AddComponent<Image>();
        dialog.txtMessage = text("Message", dialogObject.transform, "", null);
        dialog.btnOk = button("Ok", dialogObject.transform, "OK", null, dialog, "OnClickOk");
        dialog.btnCancel = button("Cancel", dialogObject.transform, "cancel", "cancel", dialog, "OnClickCancel");
        dialogObject.SetActive(false);

        // DialogPremium: the buy button is an IAP button answered by the store.
        GameObject premiumObject = ui("DialogPremium", canvas);
        DialogPremium dialogPremium = premiumObject.AddComponent<DialogPremium>();
        Button buy = button("Buy", premiumObject.transform, "buy", "buy", dialogPremium, "OnClickBuy");
        // Buy runs DialogPremium.OnClickBuy on click, while the IAP button's purchase events for
        // product "premium" go to the GameManager.
        IAPButton iap = buy.gameObject.AddComponent<IAPButton>();
        iap.productId = "premium";
        iap.onPurchaseComplete.AddPersistentListener(gm, "OnClickPurchasePremium");
        iap.onPurchaseFailed.AddPersistentListener(gm, "OnPurchaseFailed");
        button("Close", premiumObject.transform, "close", "close", dialogPremium, "OnClickFechar");
        premiumObject.SetActive(false);

        // Reparented last, which makes FormManager the Canvas's last child; false keeps its local
        // transform as it is.
        fm.transform.SetParent(canvas, false);
        fm.menu = menu;
        fm.worldsForm = worlds;
        fm.levelForm = levels;
        fm.reportForm = report;
        fm.dialog = dialog;
        fm.dialogPremium = dialogPremium;
    }

    static WorldUI world(string name, Transform parent, Worlds world, string titleId)
    {
        // A tile with no label or target; its click goes to its own WorldUI, added just below.
        Button tile = button(name, parent, null, null);
        WorldUI worldUI = tile.gameObject.AddComponent<WorldUI>();
        tile.onClick.AddPersistentListener(worldUI, "OnClick");
        worldUI.world = world;
        text("Name", tile.transform, titleId, titleId);
        worldUI.recBand = (RectTransform)ui("Band", tile.transform).transform;
        text("Label", worldUI.recBand, "stars_needed", "stars_needed");
        worldUI.txtStarsNeeded = text("Needed", worldUI.recBand, "0", null);
        worldUI.recPanelStars = (RectTransform)ui("Stars", tile.transform).transform;
        worldUI.txtStars = text("Text", worldUI.recPanelStars, "0/0", null);
        worldUI.iconLock = ui("Lock", tile.transform).AddComponent<Image>();
        return worldUI;
    }

    /// <summary>A premium button (ads icon shown while not premium) calling target.method.</summary>
    static void premium(Transform parent, Object target, string method)
    {
        Button b = button("Premium", parent, "premium", "premium", target, method);
        // The ads icon is the "Ads" child; its Image is added after, through the ButtonPremium
        // just attached.
        b.gameObject.AddComponent<ButtonPremium>().iconAds = (RectTransform)ui("Ads", b.transform).transform;
        b.GetComponent<ButtonPremium>().iconAds.gameObject.AddComponent<Image>();
    }

    static T step<T>(string name, Transform parent, int index) where T : TutorialStep
    {
        GameObject go = ui(name, parent);
        T s = go.AddComponent<T>();
        s.index = index;
        text("Text", go.transform, "tutorial_" + (index + 1), "tutorial_" + (index + 1));
        ui("Hand", go.transform).AddComponent<Image>();
        // Each step starts inactive while the Tutorial object itself stays active.
        go.SetActive(false);
        return s;
    }

    // ---------- builders ----------

    static GameObject obj(string name, Transform parent, float x, float y)
    {
        GameObject go = new GameObject(name);
        // Parented with worldPositionStays false, so the local position set next is relative to
        // the parent.
        if (parent) go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static GameObject ui(string name, Transform parent)
    {
        // UI objects get a RectTransform from creation and keep the default position unless place
        // moves them.
        GameObject go = new GameObject(name, typeof(RectTransform));
        if (parent) go.transform.SetParent(parent, false);
        return go;
    }

    static GameObject place(GameObject go, float x, float y)
    {
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>A Text child; with an id, a TranslatorUI translates it when it wakes.</summary>
    static Text text(string name, Transform parent, string value, string id)
    {
        GameObject go = ui(name, parent);
        Text t = go.AddComponent<Text>();
        t.text = value;
        // Texts without an id keep their value as shown; only those with an id get a TranslatorUI.
        if (id != null) go.AddComponent<TranslatorUI>().id = id;
        return t;
    }

    /// <summary>A Button (optional label child "Text") whose onClick calls target.method by a persistent listener.</summary>
    static Button button(string name, Transform parent, string label, string id, Object target = null, string method = null)
    {
        GameObject go = ui(name, parent);
        Button b = go.AddComponent<Button>();
        if (label != null) text("Text", go.transform, label, id);
        // With no target no listener is added; callers such as world add their own.
        if (target) b.onClick.AddPersistentListener(target, method);
        return b;
    }

    /// <summary>A SpriteRenderer with its own material asset (the outline shader's), shared by the clones.</summary>
    static SpriteRenderer outlined(GameObject go)
    {
        SpriteRenderer renderer = go.AddComponent<SpriteRenderer>();
        // Reading material makes the renderer its own copy; storing that copy as the shared
        // material means clones of the prefab use that one instance.
        renderer.sharedMaterial = renderer.material;
        return renderer;
    }

    static AudioClip clip(string name)
    {
        // An AudioClip that carries only a name.
        return new AudioClip { name = name };
    }

    static T asset<T>(string path) where T : Component
    {
        // The path must hold a GameObject asset; the cast and GetComponent take the component of
        // type T from it.
        return ((GameObject)Resources.Load(path)).GetComponent<T>();
    }
}
