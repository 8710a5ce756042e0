/*
 * Switches a button between its play and stop looks and sets whether it can be pressed.
 * OnChangeState sets the label, background color and icon together from one flag. enable and
 * disable look up the Button on the same object on every call.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonActionUi : MonoBehaviour
{
    public Color colorPlay;
    public Color colorStop;
    public Sprite iconPlay;
    public Sprite iconStop;
    public Image icon;
    public Image bg;
    public Text text;
    public void Start()
    {
    }

    
    public void OnChangeState(bool isPlaying)
    {        
        if(isPlaying)
        {
            text.text = "STOP";
            bg.color = colorStop;
            icon.sprite = iconStop;
        } else
        {            
            text.text = "PLAY";
            bg.color = colorPlay;
            icon.sprite = iconPlay;
        }
    }    

    public void enable(){
        getButton().interactable = true;
    }
    public void disable()
    {
        getButton().interactable = false;
    }
    public Button getButton(){
        return GetComponent<Button>();
    }

}
