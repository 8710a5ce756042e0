/*
 * Runs the in-level heads-up display: it builds and refreshes puzzle slots from level data,
 * forwards button clicks to GameManager, and disables or re-enables slots around play and stop. It
 * counts play attempts since the last level load or solution click. Once there are at least three,
 * stopping promotes the solution button, shows a one-time hint remembered in GamePrefs, and asks
 * GameManager to prepare the video solution.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUD : MonoBehaviour
{
    public SlotsUI slotsUi;
    static public HUD instance;
    public ButtonActionUi buttonAction;
    public Button btnSolution;
    public Button btnNext;
    public Button btnMenu;

    /// <summary>
    /// Play attempts since the last level load or solution click; OnPlay increments it and OnStop
    /// compares it with 3.
    /// </summary>
    int _attemptsCountSolution = 0;

    public void Awake()
    {
        instance = this;
    }
    public void show()
    {
        gameObject.SetActive(true);
    }
    public void hide()
    {
        gameObject.SetActive(false);
    }

    public void buildPuzzles(Level.PuzzleLevel[] puzzlesLevel)
    {
        slotsUi.clear();

        foreach (Level.PuzzleLevel p in puzzlesLevel)
        {
            slotsUi.buildSlot(p.avaliable, p.type);
        }
    }
    public void refreshPuzzles(Level.PuzzleLevel[] puzzlesLevel)
    {
        SlotPuzzle[] slots = slotsUi.getSlotsPuzzles();
        foreach (SlotPuzzle slot in slots)
        {
            // Slots are matched to level data by puzzle type. A slot whose type has no entry is
            // left unchanged, and if several entries share a type the first one wins.
            int idx = System.Array.FindIndex(puzzlesLevel, (puzzleLevel) => puzzleLevel.type == slot.type);
            if(idx > -1)
            {
                Level.PuzzleLevel puzzle = puzzlesLevel[idx];
                slot.refresh(puzzle.avaliable);
            }
        }
    }
    public void OnClickPuzzle(Puzzle.TYPE type)
    {
        GameManager.instance.createPuzzle(type);
    }
    public void OnClickMenu()
    {
        // A running play is stopped before the interactable check, so this click halts play even
        // when the menu button is not interactable.
        if (GameManager.instance.isOnPlay()) { GameManager.instance.Stop(); }
        if (!btnMenu.interactable) { return; }
        FormManager.instance.getDialog().showDialog(Translator.Translator.instance().translate("leaveLevel"), (Dialog.Return ret) =>
        {
            // Only an OK answer leaves for the level list; any other answer keeps the player in
            // the level.
            if (ret == Dialog.Return.OK) {
                GameManager.instance.OnClickLevels();
            }
        });
    }
    public void OnClickSolution()
    {
        GameManager.instance.OnClickSolution();
        _attemptsCountSolution = 0;
        disableHintSolution();
    }
    public void OnLoadLevel(Level level)
    {
        OnShowSolution(false);
        _attemptsCountSolution = 0;
        // Puts the animator back to its normal state, clearing any promo triggered in a previous
        // level.
        btnSolution.GetComponent<Animator>().SetTrigger("Normal");
        btnSolution.gameObject.SetActive(!level.isTutorial);
        btnNext.gameObject.SetActive(!level.isTutorial);
    }
    public void OnReset()
    {
        foreach (SlotPuzzle slot in slotsUi.getSlotsPuzzles())
        {
            // Only slots with pieces left are re-enabled; empty slots stay disabled.
            if (slot.count > 0)
            {
                slot.enabled();
            }
        }
    }
    public void OnPlay()
    {
        foreach (SlotPuzzle slot in slotsUi.getSlotsPuzzles())
        {
            slot.disable();
        }
        _attemptsCountSolution++;
        disableHintSolution();
    }
    public void OnStop()
    {
        foreach (SlotPuzzle slot in slotsUi.getSlotsPuzzles())
        {
            if (slot.count > 0)
            {
                slot.enabled();
            }
        }
        // For example, on the third play and stop the count is 3, so the button is promoted unless
        // the solution is already showing.
        if(_attemptsCountSolution >= 3 && !GameManager.instance.isShowingSolution())
        {
            showUpButtonSolution();
        }
    }
    public void OnShowSolution(bool isShowing)
    {
        btnSolution.interactable = !isShowing;
    }

    public void showUpButtonSolution()
    {
        bool showedHint = GamePrefs.getShowedHintSolution();

        btnSolution.GetComponent<Animator>().SetTrigger("promo");
        // The hint appears only while the saved flag is unset and no solution is showing. The
        // promo trigger and the video preparation run either way.
        if (!showedHint && !GameManager.instance.isShowingSolution())
        {
            enableHintSolution();
            GamePrefs.saveShowedHintSolution();
        }

        GameManager.instance.prepareVideoSolution();
    }

    void disableHintSolution()
    {
        // Expects a child object named hint_solution under the solution button.
        btnSolution.transform.Find("hint_solution").gameObject.SetActive(false);
    }
    void enableHintSolution()
    {
        btnSolution.transform.Find("hint_solution").gameObject.SetActive(true);
    }
}
