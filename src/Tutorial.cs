/*
 * Runs a fixed sequence of tutorial steps over a level. start shows the first step, Update watches
 * the game for the current step's goal and calls its fineshed, and the callback moves to the next
 * page or, after the last, runs the finished callback. Awake registers actionFineshed with every
 * step, so no step can report before this object has woken. Step 0 waits for a puzzle in the
 * scene, step 1 waits for the piece to sit near its solution, and step 2 waits for play mode;
 * steps past index 2 have no check here.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Tutorial : MonoBehaviour
{        
    public TutorialStep[] steps;
    private UnityAction _onFineshed;
    private int _indexCurrent = -1;

    public void Awake()
    {        
        for (int i = 0; i < steps.Length; ++i)
        {
            steps[i].register(actionFineshed);                               
        }
    }

    public void start(LevelSettings settings, UnityAction onFineshed)
    {
        gameObject.SetActive(true);
        configure(settings);        
        _indexCurrent = 0;
        setPage(0);
        _onFineshed = onFineshed;
        HUD.instance.OnShowSolution(true);
    }
    

    public void hide()
    {
        gameObject.SetActive(false);        
    }

    /// <summary>
    /// Only the step at index is configured and shown; every other step is hidden, which also runs
    /// its OnHide.
    /// </summary>
    void setPage(int index)
    {
        _indexCurrent = index;
        for (var i = 0; i < steps.Length; i++)
        {
            if(i == _indexCurrent)
            {
                configureStep(steps[i]);
                steps[i].show();
            }
            else steps[i].hide();
            
        }
    }

    void actionFineshed(int index)
    {                    
        // Hiding first keeps one step visible at a time; e.g. with three steps, index 1 moves to
        // page 2 and index 2 calls the finished callback.
        steps[index].hide(); 

        if(index < steps.Length - 1) // a próxima página
        {                        
            index++;
            setPage(index);
        } else // Cabo
        {
            if(_onFineshed != null)
                _onFineshed();
        }
    }


    void configureStep(TutorialStep step)
    {
        if(step is TutorialStepSlotPuzzle)
        {
            TutorialStepSlotPuzzle slotStep = (TutorialStepSlotPuzzle) step;
            // Each configured step uses the first slot, the first scene puzzle or the first
            // solution, so the level needs at least one of each.
            SlotPuzzle slot = HUD.instance.slotsUi.getSlotsPuzzles()[0];           
            slotStep.setSlotPuzzle(slot);
        }
        else if(step is TutorialStepPuzzle)
        {
            TutorialStepPuzzle puzzleStep = (TutorialStepPuzzle) step;

            Puzzle puzzle = SandBox.instance.getListPuzzles()[0];
            PuzzleSolution solution = SandBox.instance.getLevel().getPuzzlesSolution()[0];            
            puzzleStep.setPuzzle(puzzle,solution);
        }
        else if(step is TutorialStepButtonPlay)
        {
            TutorialStepButtonPlay bStep = (TutorialStepButtonPlay) step;
            bStep.setButton(HUD.instance.buttonAction.getButton());
        }
    }

    void configure(LevelSettings settings)
    {
        // Passing true also takes inactive children, so hidden steps are tinted too; images take
        // the text color as well.
        Text[] textsChilds = GetComponentsInChildren<Text>(true);
        Image[] imgsChilds = GetComponentsInChildren<Image>(true);
        foreach(Text text in textsChilds)
        {
            text.color = settings.textColor;
        }

        foreach(Image img in imgsChilds)
        {
            img.color = settings.textColor;
        }
    }

    void Update()
    {        
        if(_indexCurrent < 0) return;
        if(_indexCurrent == 0) // colocar a primeira pede para colocar em puzzble
        {
            // Primeiro passo que é colocar um puzzle na casa
            if(SandBox.instance.getPuzzlesCountInScene() > 0)
            {
                steps[0].fineshed();
            }
        } else if(_indexCurrent == 1)
        {
            TutorialStepPuzzle step = (TutorialStepPuzzle) steps[_indexCurrent];

            if(step.check())
            {
                steps[1].fineshed();

            }
        }
        else if(_indexCurrent == 2)
        {
            if(GameManager.instance.isOnPlay()){
                steps[2].fineshed();
            }
        }
            
    }   
    
}
