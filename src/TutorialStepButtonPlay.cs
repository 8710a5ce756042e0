/*
 * Places the step's marker at the play button's position; showing and hiding do nothing extra.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialStepButtonPlay : TutorialStep
{
    public Button button;
    public void setButton(Button button)
    {
        this.button = button;        
        transform.position = button.transform.position;
    }

    public override void OnShow(){}
    public override void OnHide(){}
}
