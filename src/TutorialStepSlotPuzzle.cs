/*
 * Moves the step's marker to the given slot's position; its show and hide hooks do nothing extra.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialStepSlotPuzzle : TutorialStep
{
    SlotPuzzle slotPuzzle;
    public void setSlotPuzzle(SlotPuzzle slotPuzzle)
    {
        this.slotPuzzle = slotPuzzle;
        transform.position = slotPuzzle.transform.position;
    }
    public override void OnShow()
    {

    }
    public override void OnHide()
    {
        
    }
}
