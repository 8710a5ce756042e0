/*
 * Marks where a puzzle piece belongs and reports whether it is there. The marker goes to the
 * solution's screen point, and showing the step reveals the level's solution. check passes when
 * the piece is less than 0.5 world units from the solution.
 */
using UnityEngine;

public class TutorialStepPuzzle : TutorialStep
{

    Puzzle puzzle;
    PuzzleSolution puzzleSolution;
    
    public void setPuzzle(Puzzle puzzle, PuzzleSolution puzzleSolution)
    {
        this.puzzle = puzzle;   
        this.puzzleSolution = puzzleSolution;
        transform.position = Camera.main.WorldToScreenPoint(puzzleSolution.transform.position);        
    }

    public override void OnShow(){
        SandBox.instance.getLevel().showSolution();        
    }
    public override void OnHide(){}
    
    public bool check(){       
        return Vector2.Distance(puzzle.transform.position,puzzleSolution.transform.position) < 0.5f;
    }
}
