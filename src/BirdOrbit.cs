using UnityEngine;

public class BirdOrbit : MonoBehaviour
{
    public Transform planet;

	// Use this for initialization
	void Start ()
	{
	    // Aims once at Start and does not follow the planet afterwards.
	    this.transform.LookAt(planet);
	}
}
