/*
 * Puzzle switch that changes gravity once per activation. The first hit animates it and hands
 * itself to GameManager; reset re-arms it.
 */
using UnityEngine;

public class GravityChanger : Puzzle
{    
    private bool _isActive = false;
    public void reset()
    {
        // The animator changes only on a real state change, so repeated calls do nothing more.
        if (_isActive)
        {
            GetComponent<Animator>().SetBool("active", false);
        }
        _isActive = false;
    }
    public void hit()
    {
        if (!_isActive)
        {
            GetComponent<Animator>().SetBool("active", true);
            GameManager.instance.changeGravity(this);
        }
        _isActive = true;                
    }
    public Vector2 getDirection()
    {        
        // The direction follows the object's rotation, as its up axis in world space.
        return transform.up;
    }    
}
