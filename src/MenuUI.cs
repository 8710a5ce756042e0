/*
 * Tracks whether a menu is shown; subclasses that override show and hide call the base to keep the
 * flag right.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuUI : ComponentUI{

   
    private bool _isShowing;

    public virtual void show(){
        _isShowing = true;        
    }

    public virtual void hide()
    {
        _isShowing = false;        
    }

    public bool isShowing()
    {
        return _isShowing;
    }
}
