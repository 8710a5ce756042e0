/*
 * Inventory button for one piece type. It shows how many pieces remain, sends clicks to the HUD
 * with its type, and plays a click sound when one exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class SlotPuzzle : MonoBehaviour {

    public Puzzle.TYPE type;
    public int count;
    public Button button;
    public Text txtCount;
    public Image icon;

    private CanvasGroup _canvasGroup;
    private Outline _outLine;

    public void refresh(int value)
    {
        // The button changes state only when the count crosses zero. 0 to a positive count enables
        // it, and a positive count to 0 or below disables it. Going from 2 to 1 leaves it as it
        // is.
        if(count == 0 && value > 0)
        {
            enabled();

        }else if(count > 0 && value <= 0)
        {
            disable();
        }
        count = value;
        txtCount.text = "" + count;
    }

    public void disable()
    {
        button.interactable = false;
        getCanvasGroup().alpha = 0.3f;
    }

    public void enabled()
    {
        button.interactable = true;
        getCanvasGroup().alpha = 1f;
    }

    public void OnClick()
    {
        HUD.instance.OnClickPuzzle(type);
        if (SoundClick.instance)
        {
            SoundClick.instance.OnClick();
        }
    }

    private CanvasGroup getCanvasGroup()
    {
        if (!_canvasGroup)
        {
            _canvasGroup = GetComponent<CanvasGroup>();
        }
        return _canvasGroup;
    }
}
