/*
 * Planet that pulls the ball into orbit. When an object tagged ball enters its trigger, the planet
 * hands itself to that ball, which can then read its centre, radius and turn direction.
 */
using UnityEngine;

public class SpacePlanet : Selectable
{

    public bool clockWise = true;

    private CircleCollider2D _collider;

    //
    //	MONO
    //
    void Start()
    {
    }

	void FixedUpdate()
	{

    }

    public void OnTriggerEnter2D(Collider2D colision)
    {
        if (colision.gameObject.CompareTag("ball"))
        {
            colision.gameObject.GetComponent<Ball>().setOrbitPlanet(this);
        }
    }

    //
    //	FUNCTIONS
    //
    public float getRadius()
    {
        // Orbit radius is the collider radius plus 0.4. For example, a collider radius of 1 gives
        // 1.4.
        return getCollider().radius + 0.4f;
    }


    public CircleCollider2D getCollider()
    {
        if (!_collider)
        {
            _collider = GetComponent<CircleCollider2D>();
        }
        return _collider;
    }

    public Vector2 getCenter()
    {
        return transform.position;
    }

    public int getDirection()
    {
        // clockWise true gives -1 and false gives 1.
        if (!clockWise)
        {
            return 1;
        }
        else
        {
            return -1;
        }
    }
}
