/*
 * Thrust attachment that drives a body in a straight line. start parents it to the body, centres
 * and aims it, and schedules its own destruction after lifeTime seconds. Each physics step it sets
 * the body's velocity to the stored speed along its facing.
 */
using UnityEngine;

public class SpaceShip : MonoBehaviour
{
    private Rigidbody2D _charge;
    private float _velocity;
    //
    //  MONO
    //
    void Start()
    {

    }

    public void start(Rigidbody2D charge, float lifeTime, float velocity, Quaternion rotation)
    {
        _charge = charge;
        Invoke("autoDestroy", lifeTime);
        transform.SetParent(charge.transform);
        transform.localPosition = Vector2.zero;
        transform.rotation = rotation;
        _velocity = velocity;
    }

    void FixedUpdate()
    {
        if (_charge)
        {
            // Overwrites the velocity every physics step instead of adding force. For example,
            // speed 3 facing right gives (3, 0).
            _charge.velocity = _velocity * transform.right;
        }
    }

    private void autoDestroy()
    {
        destroy();
    }

    public void destroy()
    {
        Destroy(gameObject);
    }
}
