using UnityEngine;

/// <summary>
/// The ball. A rocket drives it for a while; a planet keeps it on an orbit until a rocket, a reset
/// or something that moves the ball off it (an impulse) ends it.
/// </summary>
public class Ball : MonoBehaviour
{
    private Rigidbody2D _rigidBody;
    private SpaceShip _rocket;
    private SpacePlanet _planet;
    private bool _onOrbit;
    private Vector2 _orbitPosition;
    private float _orbitSpeed;

    /// <summary>
    /// Each step the ball is put back on the planet's circle and moves along it at its current speed.
    /// </summary>
    void FixedUpdate()
    {
        if (!_planet || _rocket)
        {
            return;
        }

        // Farther from where the orbit put it than one step (speed and gravity) carries it: moved off.
        float step = (_orbitSpeed + Physics2D.gravity.magnitude * getRig().gravityScale * Time.fixedDeltaTime) * Time.fixedDeltaTime;
        if (_onOrbit && Vector2.Distance(transform.position, _orbitPosition) > step + 0.01f)
        {
            setOrbitPlanet(null);
            return;
        }

        Vector2 center = _planet.getCenter();
        Vector2 offset = (Vector2)transform.position - center;
        Vector2 radial = offset.sqrMagnitude > 0 ? offset.normalized : Vector2.right;
        float speed = getRig().velocity.magnitude;

        Vector2 position = center + radial * _planet.getRadius();
        transform.position = new Vector3(position.x, position.y, transform.position.z);
        // (-y, x) is the counter-clockwise tangent; direction -1 turns it clockwise.
        getRig().velocity = new Vector2(-radial.y, radial.x) * (_planet.getDirection() * speed);
        _orbitPosition = position;
        _orbitSpeed = speed;
        _onOrbit = true;
    }

    public void OnTriggerEnter2D(Collider2D other)
    {
        Star star = other.GetComponent<Star>();
        if (star)
        {
            star.hit();
        }

        GravityChanger gravityChanger = other.GetComponent<GravityChanger>();
        if (gravityChanger)
        {
            gravityChanger.hit();
        }
    }

    public Rigidbody2D getRig()
    {
        if (!_rigidBody)
        {
            _rigidBody = GetComponent<Rigidbody2D>();
        }
        return _rigidBody;
    }

    public SpaceShip attachedRocket()
    {
        return _rocket;
    }

    public void setRocket(SpaceShip ship)
    {
        _rocket = ship;
        setOrbitPlanet(null);
    }

    public void deattachRocket()
    {
        if (_rocket)
        {
            _rocket.destroy();
        }
        _rocket = null;
    }

    public void setOrbitPlanet(SpacePlanet planet)
    {
        _planet = planet;
        _onOrbit = false;
    }
}
