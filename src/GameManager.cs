/*
 * Runs one puzzle level at a time as a scene-wide singleton. loadLevel builds a level prefab into
 * the sandbox, sets up the HUD and tutorial, and starts a MatchInfo timer. OnClickAction switches
 * between Play and Stop, which pass the change on to the editor, sandbox, level and HUD and flip
 * the action button. When levelCompleted fires, a coroutine plays a sound, saves stars through
 * Persistence, shows the completion form and schedules an interstitial. Solution and skip requests
 * act at once for premium players and otherwise after a rewarded video; gravity changers share the
 * one global Physics2D.gravity.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

public class GameManager : MonoBehaviour
{
    [Header("Worlds Settings")]
    public int earth_levels_count = 45;
    public int space_levels_count = 45;
    [Space]
    public int earth_stars_needed;
    public int space_stars_needed = 100;


    public ButtonActionUi btnAction;
    public Tutorial tutorial;

    /// <summary>
    /// True between Play and Stop or Reset; OnClickAction and the action button read it to decide
    /// which way to switch.
    /// </summary>
    private bool _onPlay;
    /// <summary>
    /// Set at the start of the completion coroutine, so repeated levelCompleted calls during its
    /// waits start nothing; Play and Reset clear it.
    /// </summary>
    private bool _isCompleted;

    public SandBox sandbox;
    public EditorGame editorGame;

    [Header("Clip sounds")]
    public AudioClip clip_collect_star_1;
    public AudioClip clip_collect_star_2;
    public AudioClip clip_collect_star_3;
    [Header("Settings default")]
    public Font fontDefault;

    /// <summary>
    /// Assigned in Awake; if more than one GameManager wakes, the last one wins.
    /// </summary>
    public static GameManager instance;

    private Level _currentLevel;
    /// <summary>
    /// Kept as a struct field so its methods change it in place; getMatchInfo hands out a copy, and
    /// changes to that copy are not seen here.
    /// </summary>
    private MatchInfo _matchInfo;

    public enum Worlds
    {
        earth = 0,
        space = 1,
        water = 2,
        lunar = 3
    }

    /// <summary>
    /// start() runs once per loaded level, play() once per attempt, reset() on every Reset and
    /// onCompleted() once per completion, so the counters outlive single attempts.
    /// </summary>
    public struct MatchInfo
    {
        public int IDLevel;
        public int idWorld;
        public int starsCollected;
        private float startedTime;
        private int attemptsCount;
        private int completeCount;
        public bool firstTimeCompleting;

        /// <summary>
        /// Each press of play counts as one attempt, and stars restart from zero.
        /// </summary>
        public void play()
        {
            starsCollected = 0;
            attemptsCount++;
        }
        public void stop()
        {
            starsCollected = 0;
        }
        /// <summary>
        /// Leaves attempts, completions and the timer alone; only start() clears those.
        /// </summary>
        public void reset()
        {
            starsCollected = 0;            
            firstTimeCompleting = true;
        }

        public void onCompleted() {
            completeCount++;
        }
        public int getRepeatCount() {
            return completeCount;
        }

        public void addStar()
        {
            starsCollected++;
        }

        public void setLevel(int idWorld,int idLevel)
        {
            IDLevel = idLevel;
            this.idWorld = idWorld;
        }

        /// <summary>
        /// timeSinceLevelLoad counts from the Unity scene load, so getSecondsPlayed measures from
        /// this call: started at 12.0 s and read at 42.5 s gives 30.5.
        /// </summary>
        public void start()
        {            
            startedTime = Time.timeSinceLevelLoad;
            attemptsCount = 0;
            completeCount = 0;
        }

        public float getSecondsPlayed()
        {            
            return Time.timeSinceLevelLoad - startedTime;
        }

        public int getAttemptsCount() {
            return attemptsCount;
        }
    }

    [Header("Colors Worlds ui")]
    public Color colorWorld_earth;
    public Color colorWorld_space;
    public Color colorWorld_water;
    public Color colorWorld_lunar;
   
    public string idTitleWorld_earth;
    public string idTitleWorld_space;    

    /// <summary>
    /// Awake runs before any Start, so other components can use instance and Analytics from their
    /// own Start.
    /// </summary>
    private void Awake()
    {
        instance = this;
        Analytics.init();
    }
    void Start()
    {
    }
    private void mock()
    {
    }
    /// <summary>
    /// Does nothing once the level is completed, until Play or Reset clears the flag.
    /// </summary>
    public void levelCompleted()
    {
        if (!_isCompleted)
        {
            StartCoroutine(OnLevelCompleted());
        }
    }
       
    private IEnumerator OnLevelCompleted()
    {
        _isCompleted = true;
        // Waits 0.3 s, plays the sound, then waits 0.5 s more before saving and showing the form.
        yield return new WaitForSeconds(0.3f);
        GetComponent<AudioSource>().Play();                
        yield return new WaitForSeconds(0.5f);
        // Levels in editing mode are never saved.
        if (!_currentLevel.isEditingMode())
        {
            yield return StartCoroutine(saveLevel());            
        }
        // The form appears only if the game is still playing, so a Stop during the waits skips it.
        if (isOnPlay()) {
            FormManager.instance.OnLevelCompleted(_matchInfo);
        }        
        if (!Persistence.isPremium()) {
            // callAds runs two seconds later, after onCompleted below has already raised the
            // count, so it sees 1 after the first completion and 3 after the third.
            Invoke("callAds",2);
        }
        // Only the first completion since the level was loaded is reported, because start() sets
        // the count back to zero.
        if (_matchInfo.getRepeatCount() == 0) {
            Analytics.levelCompleted((int)_currentLevel.world, _currentLevel.ID, _matchInfo.starsCollected);
        }
        _matchInfo.onCompleted();
    }
    private IEnumerator saveLevel()
    {
        Persistence.Level level = new Persistence.Level();
        level.id = _currentLevel.ID;
        level.idWorld = (int)_currentLevel.world;
        level.strs = _matchInfo.starsCollected;
        level.ok = true;
        // This must run before saveLevel; otherwise loadLevel would read the record just written.
        _matchInfo.firstTimeCompleting = firstTimeCompleting(level);         
        Persistence.saveLevel(level);
        yield return null;
    }
    /// <summary>
    /// True only when this run has 3 stars and no stored record had 3: stored 2 and now 3 gives
    /// true, stored 3 and now 3 gives false, no record and now 2 gives false.
    /// </summary>
    private bool firstTimeCompleting(Persistence.Level currentLevel)
    {
        Persistence.Level result = Persistence.loadLevel(currentLevel.idWorld, currentLevel.id);
        if(result != null)
        {
            return result.strs < 3 && currentLevel.strs == 3;
        } else
        {
            return currentLevel.strs == 3;
        }
    }
   
    private Sprite createThumbnail(Texture2D printScreen)
    {        
        Rect rect = new Rect(0, 0, printScreen.width, printScreen.height);
        return Sprite.Create(printScreen, rect, new Vector2(0.5f, 0.5f), 100);        
    }
    /// <summary>
    /// Puts the level back to its state before play: null re-arms every gravity changer, the action
    /// goes idle and completion is cleared. Attempts, completions and the timer are kept.
    /// </summary>
    private void Reset()
    {
        _matchInfo.reset();
        disableGravityChangers(null);
        setAction(false);
        if (_currentLevel) {
            _currentLevel.Reset();
        }
        _isCompleted = false;
        HUD.instance.OnReset();        
    }
    /// <summary>
    /// Clearing _isCompleted lets a fresh run complete again.
    /// </summary>
    public void Play()
    {
        _isCompleted = false;
        editorGame.Play();
        sandbox.Play();
        if (_currentLevel)
        {
            _currentLevel.Play();
        }
        setAction(true);
        _matchInfo.play();
        HUD.instance.OnPlay();
    }    
    /// <summary>
    /// Runs Reset first, then stops each component in turn.
    /// </summary>
    public void Stop()
    {
        Reset();
        editorGame.Stop();
        sandbox.Stop();
        if (_currentLevel)
        {
            _currentLevel.Stop();
        }
        setAction(false);
        _matchInfo.stop();
        disableGravityChangers(null);        
        HUD.instance.OnStop();
    }

    public void addStarCollected()
    {
        _matchInfo.addStar();        
    }

    /// <summary>
    /// The one action button switches: when idle it starts play, when playing it stops.
    /// </summary>
    public void OnClickAction()
    {
        if (!_onPlay)
        {
            Play();
        } else
        {
            Stop();
        }
    }
    /// <summary>
    /// _onPlay is written before OnChangeHUD, which passes it to the button.
    /// </summary>
    private void setAction(bool isOnPlay)
    {
        _onPlay = isOnPlay;
        OnChangeAction(isOnPlay);
        OnChangeHUD();
    }
    private void OnChangeAction(bool isOnPlay)
    {        
    }
    private void OnChangeHUD()
    {
        btnAction.OnChangeState(_onPlay);
    }


    /// <summary>
    /// A skip is reported only when the level was not completed; the sandbox is then cleared and
    /// the level list opens on the same world.
    /// </summary>
    public void OnClickLevels()
    {
        if (!_isCompleted)
        {
            Analytics.levelSkiped((int)_currentLevel.world, _currentLevel.ID, (int)_matchInfo.getSecondsPlayed());
        }
        clear();
        FormManager.instance.levelForm.show(_currentLevel.world);
    }

    /// <summary>
    /// Premium players see the solution at once; others watch a rewarded video, and on the first
    /// request a confirm dialog comes before it. The seen flag is saved whatever the answer, so
    /// that dialog appears only once, and every click is reported.
    /// </summary>
    public void OnClickSolution()
    {
        bool showedMessage = GamePrefs.getShowedMessageSolution();                
        if (!Persistence.isPremium())
        {
            if (!showedMessage)
            {            
                string message = Translator.Translator.instance().translate("watchVideoSolution");            
                FormManager.instance.getDialog().showDialog(message, (Dialog.Return ret) =>
                {
                    if (ret == Dialog.Return.OK)
                    {
                        showVideoReward();
                    }
                });
            } else
            {
                showVideoReward();                
            }
        } else
        {
            showSolution();
        }

        if (showedMessage == false)
        {
            GamePrefs.saveShowedMessageSolution();
        }

        Analytics.callSolution((int)_currentLevel.world , _currentLevel.ID, _matchInfo.getSecondsPlayed(), _matchInfo.getAttemptsCount());
    }

    private void showVideoReward()
    {       
        // With no video loaded, it requests one so a later click can succeed, and tells the player
        // now.
        if (!APP.ads.isLoadedReward())
        {
            APP.ads.requestRewarded();
            FormManager.instance.getDialog().showDialog(Translator.Translator.instance().translate("videoNotAvailable"));
            return;
        }

        // The first callback reveals the solution, the second shows the unavailable message and
        // the third does nothing.
        APP.ads.showRewarded(() => {
            showSolution();
        }, () => {
            FormManager.instance.getDialog().showDialog(Translator.Translator.instance().translate("videoNotAvailable"));
        }, () => { });
    }

    private void showSolution()
    {
        _currentLevel.showSolution();
        HUD.instance.OnShowSolution(true);
    }

    /// <summary>
    /// Preloads a video so a later solution request can find one ready.
    /// </summary>
    public void prepareVideoSolution()
    {
        if (!APP.ads.isLoadedReward())
        {
            APP.ads.requestRewarded();
        }
    }

    public void clear()
    {
        sandbox.deleteLevel();
        sandbox.deleteAllPuzzles();
    }
    /// <summary>
    /// The path uses the enum name, so earth and 7 give "Levels/earth/level_7". clear runs first,
    /// so a missing prefab leaves an empty sandbox and returns with nothing else changed.
    /// </summary>
    public void loadLevel(Worlds world, int idLevel)
    {                        
        clear();

        GameObject levelPrefab = (GameObject)Resources.Load("Levels/" + world + "/level_" + idLevel);
        if(!levelPrefab)
        {
            return;
        }
        Level level = sandbox.createLevel(levelPrefab);        
        loadLevel(level);
        OnLoadLevel(level);                
    }    
    /// <summary>
    /// setLevel must come first because Reset reads _currentLevel. This overload starts no timer
    /// and requests no ads; only the world and id overload does, through OnLoadLevel.
    /// </summary>
    public void loadLevel(Level level)
    {   
        setLevel(level);        
        level.configure();        
        HUD.instance.buildPuzzles(level.puzzles);
        Reset();
        _matchInfo.setLevel((int)level.world, level.ID);
    }
    /// <summary>
    /// Requests both ad kinds early so they may be ready at completion or skip; start() then resets
    /// the timer, attempts and completions.
    /// </summary>
    private void OnLoadLevel(Level level)
    {
        APP.ads.requestInterstital();
        APP.ads.requestRewarded();
        configureLevel();
        _matchInfo.start();                
        HUD.instance.OnLoadLevel(level);
        Analytics.level_start((int)level.world, level.ID);
    }
    private void configureLevel()
    {
        LevelSettings levelSettings = _currentLevel.getLevelSettings();
        editorGame.configure(levelSettings.textColor);
        if (fontDefault)
        {
            _currentLevel.flagLevel.setFont(fontDefault, levelSettings.textColor);
        }
        // On tutorial levels the tutorial hides itself when its callback fires.
        if (_currentLevel.isTutorial)
        {
            tutorial.start(levelSettings, () => {
                tutorial.hide();
            });
        }
        else
        {
            tutorial.hide();
        }
    }

    /// <summary>
    /// The inventory goes down before the HUD refresh, so the count shown already leaves out the
    /// new piece; the piece is then selected for editing.
    /// </summary>
    public void createPuzzle(Puzzle.TYPE type)
    {
        _currentLevel.minusInventary(type);
        Selectable puzzle = sandbox.createPuzzle(type);
        HUD.instance.refreshPuzzles(_currentLevel.puzzles);
        editorGame.select(puzzle);
    }
    /// <summary>
    /// The reverse of createPuzzle: the piece goes back to the inventory before the HUD refresh.
    /// </summary>
    public void deletePuzzle(Puzzle puzzle)
    {
        _currentLevel.addInventary(puzzle.type);
        sandbox.deletePuzzle(puzzle);
        HUD.instance.refreshPuzzles(_currentLevel.puzzles);
    }
    public bool isOnPlay()
    {
        return _onPlay;
    }
    public bool isCompleted()
    {
        return _isCompleted;
    }

    public void setLevel(Level level)
    {
        _currentLevel = level;
    }
    public Level getLevel()
    {
        return _currentLevel;
    }

    /// <summary>
    /// Every other changer is reset and the hit one stays active. Gravity is the direction times
    /// 40, so (0,-1) gives (0,-40); the ball's velocity is halved, so (6,-8) becomes (3,-4).
    /// </summary>
    public void changeGravity(GravityChanger gravityHitted)
    {
        disableGravityChangers(gravityHitted);
        Physics2D.gravity = gravityHitted.getDirection() * 40;
        sandbox.getLevel().ballGuide.getBall().getRig().velocity = sandbox.getLevel().ballGuide.getBall().getRig().velocity / 2;
    }

    /// <summary>
    /// A null argument resets every changer. Instance IDs decide which Unity object to skip.
    /// </summary>
    private void disableGravityChangers(GravityChanger gravityActive)
    {
        GravityChanger[] gravityChangers = sandbox.getGravityChangers();
        if(gravityChangers == null || gravityChangers.Length == 0)
        {
            return;
        }
        foreach(GravityChanger grav in gravityChangers)
        {
            if (gravityActive != null && gravityActive.GetInstanceID() == grav.GetInstanceID())
            {
                continue;
            }
            else
            {
                grav.reset();
            }
        }
    }

    /// <summary>
    /// Each new piece takes the local rotation, scale and position of its solution marker, and Init
    /// runs only after the transform is set.
    /// </summary>
    public void createPuzzleFromPuzzlesSolution()
    {
        PuzzleSolution[] puzzles = _currentLevel.getPuzzlesSolution();
        foreach (PuzzleSolution solutionPuzzle in puzzles)
        {            
            Puzzle puzzle = sandbox.createPuzzle(solutionPuzzle.type);
            puzzle.transform.localRotation = solutionPuzzle.transform.localRotation;
            puzzle.transform.localScale = solutionPuzzle.transform.localScale;
            puzzle.transform.localPosition = solutionPuzzle.transform.localPosition;
            puzzle.Init();            
        }
    }

    public MatchInfo getMatchInfo()
    {
        return _matchInfo;
    }

    public bool isShowingSolution()
    {
        return _currentLevel.isShowingSolution();
    }

    public bool isLevelCreatorMode() {
        return LevelCreator.isActive();
    }


    /// <summary>
    /// An ad is due when the count is zero or a multiple of 3, but levels with an ID below 4 never
    /// show one.
    /// </summary>
    private void callAds() {
        bool isTime = (_matchInfo.getRepeatCount() == 0 || (_matchInfo.getRepeatCount() % 3) == 0);
        if(_currentLevel.ID < 4) {
            return;
        }        
        if (isTime) {
            APP.ads.showInterstitial();
        }        
    }
    /// <summary>
    /// Returns currentLevel plus one; the world id plays no part.
    /// </summary>
    public int getNextLevel(int idworld, int currentLevel) {
        return currentLevel + 1;
    }
    /// <summary>
    /// The valid range is 1 to the world's count: with 45 earth levels, 0 and 46 give false and 45
    /// gives true. Water and lunar count 0, so they always give false.
    /// </summary>
    public bool levelExists(Worlds world, int level) {
        if(level < 1) {
            return false;
        }
        if(level > getLevelsTotalCountWorld(world)) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// The cast does not check the range: 7 yields a Worlds value that matches no member, and the
    /// getters below send it to their default branch.
    /// </summary>
    public static Worlds getWorldById(int idWorld) {
        return (Worlds)idWorld;
    }

    public int getLevelsTotalCountWorld(Worlds world) {
        if(world == Worlds.earth) {
            return earth_levels_count;
        } else if(world == Worlds.space) {
            return space_levels_count;
        } else {
            return 0;
        }
    }
    /// <summary>
    /// Any world not listed falls back to the earth colour.
    /// </summary>
    public Color getColorWorldUI(Worlds world) {
        switch (world) {
            case Worlds.earth: {
                    return colorWorld_earth;
                }
            case Worlds.lunar: {                    
                    return colorWorld_lunar;
                }
            case Worlds.space: {
                    return colorWorld_space;
                }
            case Worlds.water: {
                    return colorWorld_water;
                }
            default: {
                    return colorWorld_earth;
                }

        }
    }

    /// <summary>
    /// Only earth and space have thresholds; every other world needs 0 stars.
    /// </summary>
    public int getStarsNeedToUnlock(Worlds world) {
        switch(world) {
            case Worlds.earth: {
                    return earth_stars_needed;
                }                     
            case Worlds.space: {
                    return space_stars_needed;
                }
            default: {
                    return 0;
                }
        }
    }

    /// <summary>
    /// Worlds other than earth and space give null, so callers must handle null.
    /// </summary>
    public string getIdTitleWorld(Worlds world) {
        switch (world) {
            case Worlds.earth: {
                    return idTitleWorld_earth;
                }                      
            case Worlds.space: {
                    return idTitleWorld_space;
                }                
            default: {
                    return null;
                }
        }
    }


    /// <summary>
    /// Sets premium, turns ads off, closes the premium dialog and confirms. It then refreshes the
    /// worlds form if it is showing, or else the level form if it is active, so unlocked content
    /// appears without reopening.
    /// </summary>
    public void OnClickPurchasePremium() {

        Persistence.setPremium();
        APP.instance.showAds = false;               
        FormManager.instance.getDialogPremium().hide();
           
        string message = Translator.Translator.instance().translate("premiumMsg");
        FormManager.instance.getDialog().showDialog(message);

        if (FormManager.instance.worldsForm != null && FormManager.instance.worldsForm.isShowing()) {
            FormManager.instance.worldsForm.refresh();
        } else if(FormManager.instance.levelForm != null && FormManager.instance.levelForm.gameObject.activeInHierarchy) {
            FormManager.instance.levelForm.refreshPages();
        }        
    }

    /// <summary>
    /// A user cancel stays silent; every other reason shows an error dialog.
    /// </summary>
    public void OnPurchaseFailed(Product i,PurchaseFailureReason p) {
        if(p != PurchaseFailureReason.UserCancelled) {
            string message = Translator.Translator.instance().translate("premiumError");
            FormManager.instance.getDialog().showDialog(message);
        }        
    }

    /// <summary>
    /// Stops play first. If the next level exists, a saved record or premium leads to a confirm
    /// dialog and a load, and otherwise a rewarded video must come first. Past the last level, such
    /// as earth 45 of 45, the player is offered the worlds list.
    /// </summary>
    public void OnClickSkip() {

        if (instance.isOnPlay()) {
            instance.Stop();
        }

        Analytics.levelSkiped((int)_currentLevel.world, _currentLevel.ID, (int)_matchInfo.getSecondsPlayed());

        Worlds world = instance.getLevel().world;
        int level = instance.getLevel().ID;
        int nextLevel = instance.getNextLevel((int)world, level);
        if (instance.levelExists(world, nextLevel)) {
            Persistence.Level level_data = Persistence.loadLevel((int)world, nextLevel);
            if (level_data != null || Persistence.isPremium()) {
                skipWithoutAds((int)world, nextLevel);
                return;
            }
            showVideoRewarded((int)world, nextLevel);
        } else {
            skipAnotherWorld();            
        }
    }

    private void skipWithoutAds(int world, int level) {
        string message = Translator.Translator.instance().translate("askSkipNoAds");
        FormManager.instance.getDialog().showDialog(message, (Dialog.Return r) => {
            if (r == Dialog.Return.OK) {
                loadLevel((Worlds)world, level);
            }
        });
    }

    private void skipAnotherWorld() {
        string message = Translator.Translator.instance().translate("askSkipAnotherWorld");
        FormManager.instance.getDialog().showDialog(message, (Dialog.Return r) => {
            if (r == Dialog.Return.OK) {
                FormManager.instance.showWorlds();
            }
        });
    }

    /// <summary>
    /// Works like showVideoReward, but success loads the given level.
    /// </summary>
    private void showVideoRewarded(int world ,int level) {

        if (!APP.ads.isLoadedReward()) {
            APP.ads.requestRewarded();
            FormManager.instance.getDialog().showDialog(Translator.Translator.instance().translate("videoNotAvailable"));
            return;
        }

        APP.ads.showRewarded(() => {
            StartCoroutine(loadExtern( world , level ));
        }, () => {
            FormManager.instance.getDialog().showDialog(Translator.Translator.instance().translate("videoNotAvailable"));
        }, () => { });
    }

    /// <summary>
    /// Waits half a second after the video before loading.
    /// </summary>
    private IEnumerator loadExtern(int world, int level) {
        yield return new WaitForSeconds(0.5F);
        loadLevel((Worlds)world, level);
    }   


    /// <summary>
    /// Non-premium players get the purchase dialog; premium players see the premium message.
    /// </summary>
    public void OnClickPremium() {
        if (!Persistence.isPremium()) {
            FormManager.instance.getDialogPremium().show();
        } else {
            string message = Translator.Translator.instance().translate("premiumMsg");
            FormManager.instance.getDialog().showDialog(message);            
        }
    }
}
