/*
 * Shows a modal message with an OK button, and with a Cancel button too when a callback is given;
 * the callback receives the button that was pressed. Each showDialog stores or clears the
 * callback, builds the visible buttons and text, then shows the dialog, which plays the show
 * animation only if it was hidden. Clicking either button hides the dialog before it calls the
 * callback, so a callback can open a new dialog without hide wiping its text.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Dialog : MenuUI {

    public enum Return
    {
        OK,CANCEL
    }
    private UnityAction<Return> action;
    public Text txtMessage;
    public Button btnOk;
    public Button btnCancel;
    public Image image;

    public void showDialog(string text, UnityAction<Return> returnAction)
    {
        action = returnAction;
        build(text, new Return[]{Return.OK, Return.CANCEL});
        show();
    }

    public void showDialog(string text)
    {
        // The callback is cleared so that a callback left from an earlier two-button dialog does
        // not run on OK.
        action = null;
        build(text, new Return[]{Return.OK});
        show();
    }

    public void showDialog(string text, Sprite img)
    {
        action = null;
        build(text, new Return[]{Return.OK}, img);
        show();
    }

    public override void show()
    {
        if(!isShowing())
        {
            gameObject.SetActive(true);
            if(getAnimator())
                getAnimator().SetTrigger("show");
        }

        base.show();
    }


    private void build(string text, Return[] buttons)
    {
        
            btnOk.gameObject.SetActive(false);
            btnCancel.gameObject.SetActive(false);

        foreach(Return r in buttons)
        {
            if(r == Return.OK)
            {
                btnOk.gameObject.SetActive(true);
            }else if(r == Return.CANCEL)
            {
                btnCancel.gameObject.SetActive(true);
            }
        }
        
        txtMessage.text = text;
        // With one button the OK label reads OK; with two it takes the translated yes text, so the
        // pair reads as a yes-or-cancel choice.
        if(buttons.Length == 1)
        {
            btnOk.GetComponentInChildren<Text>().text = "OK";
        }else
        {
            btnOk.GetComponentInChildren<Text>().text = Translator.Translator.instance().translate("yes",true);
        }
    }

    public void build(string text,Return[] buttons, Sprite image)
    {
        this.image.sprite = image;
        build(text, buttons);
    }

    public override void hide()
    {
        base.hide();
        txtMessage.text = "";
        gameObject.SetActive(false);
    }

    
    public void OnClickShow()
    {
        show();
    }
    public void OnClickOk(){                
        hide();
        if(action != null)
            action(Return.OK);

    }

    public void OnClickCancel(){
        hide();
        if(action != null)
            action(Return.CANCEL);
    }

}
