/*
 * Base for a tutorial step that shows and hides its own object and reports when it is done. The
 * owner registers a callback, and fineshed passes the step's inspector index to it. That index
 * must match the step's place in the owner's list.
 */
using UnityEngine;
using UnityEngine.Events;

public abstract class TutorialStep : MonoBehaviour
{        
    public int index;
    UnityAction<int> _onFineshed;

    public void register(UnityAction<int> onFineshed)
    {
        this._onFineshed = onFineshed;
    }


    public void show()
    {  
        gameObject.SetActive(true);
        OnShow();
    }
    public void hide()
    {
        gameObject.SetActive(false);
        OnHide();
    }


    public UnityAction<int> getFineshedAction()
    {
        return _onFineshed;
    }
    public abstract void OnShow();
    public abstract void OnHide();
    

    public void fineshed()
    {
        _onFineshed(index);
        
    }
    
}
