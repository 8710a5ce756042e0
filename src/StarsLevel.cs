/*
 * Brings back every listed star at level start and each time init is called again.
 */
using UnityEngine;

public class StarsLevel : MonoBehaviour
{
    public Star[] stars;
	// Use this for initialization
	void Start ()
	{
	    init();
	}

    public void init()
    {
        foreach(Star s in stars)
        {
            s.init();
        }
    }
}
