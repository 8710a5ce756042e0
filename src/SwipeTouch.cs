using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Detects single-finger horizontal swipes. Vertical drags raise no event.
/// </summary>
public class SwipeTouch : MonoBehaviour
{
    
    private Vector3 fp;
    private Vector3 lp;
    private float dragDistance;
    [Range(0 ,100)]
    private int percDragDistance = 20;

    public UnityEvent onSwipeLeft;
    public UnityEvent onSwipeRight;

    void Start()
    {
        // Integer math truncates. A 1920-pixel height gives 1920 * 20 / 100 = 384 pixels. Computed
        // once in Start, so later screen size changes are not reflected.
        dragDistance = Screen.height * percDragDistance/100; //dragDistance is 20% height of the screen
    }
    void Update()
    {
        // With two or more fingers down, no phase is tracked.
        if (Input.touchCount == 1) // user is touching the screen with a single touch
        {
            Touch touch = Input.GetTouch(0); // get the touch
            if (touch.phase == TouchPhase.Began) //check for the first touch
            {
                fp = touch.position;
                lp = touch.position;
            }
            else if (touch.phase == TouchPhase.Moved) // update the last position based on where they moved
            {
                lp = touch.position;
            }
            else if (touch.phase == TouchPhase.Ended) //check if the finger is removed from the screen
            {
                lp = touch.position;  //last touch position

                //Check if drag distance is greater than 20% of the screen height
                if (Mathf.Abs(lp.x - fp.x) > dragDistance || Mathf.Abs(lp.y - fp.y) > dragDistance) //It's a drag
                    {
                    //check if the drag is vertical or horizontal
                    if (Mathf.Abs(lp.x - fp.x) > Mathf.Abs(lp.y - fp.y))
                    {   //If the horizontal movement is greater than the vertical movement...
                        if ((lp.x > fp.x))  //If the movement was to the right)
                        {   //Right swipe
                            Debug.Log("Right Swipe");
                            onSwipeRight.Invoke();
                        }
                        else
                        {   //Left swipe
                            Debug.Log("Left Swipe");
                            onSwipeLeft.Invoke();   
                        }
                    }

                   }
                }
            }
    }
}
