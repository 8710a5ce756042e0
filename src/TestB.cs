/*
 * Steers a bird body around this object as a planet. Within 4 units it pulls the bird toward the
 * center and turns the bird's heading toward a tangent, and holding Space pushes the bird along
 * its heading. On the physics step when the bird enters the radius, isClockWise picks the tangent
 * nearest its heading. At the end of every physics step the velocity is set along the heading with
 * magnitude 100 times the fixed step, e.g. 2 units per second at a 0.02 step.
 */
using UnityEngine;

public class TestB : MonoBehaviour
{
    private float gravitationalForce = 10;
    public Transform bird;

    private bool clockWise = true;
    private Vector2 directionOfPlanetFromBird = Vector3.zero;
    private Vector3 directionOfBirdFromPlanet = Vector3.zero;

    private bool allowForce = false;
    private bool inside = false;

    // Start is called before the first frame update
    void Start()
    {
        Vector2 vA = new Vector2(1, 0);
        Vector2 vB = new Vector2(0.2f, 0);

        Vector2 vOri = new Vector2(0.8f, 0);

        // Logs squared lengths: 1 for vA, 0.04 for vB and 0.64 for vOri.
        Debug.Log("Vet A  " + vA.sqrMagnitude + ", vet B " + vB.sqrMagnitude + ", vet orig " + vOri.sqrMagnitude);
        // The logged differences are |0.04 - 1| = 0.96 and |0.64 - 0.04| = 0.6.
        Debug.Log("dif Vet A  " + Mathf.Abs(vB.sqrMagnitude - vA.sqrMagnitude) + ", dif vet B " + Mathf.Abs(vOri.sqrMagnitude - vB.sqrMagnitude) + ", vet orig " + vOri.sqrMagnitude);

        directionOfBirdFromPlanet = Vector3.zero;
    }

    // Update is called once per frame
    void Update()
    {
        allowForce = false;
        if (Input.GetKey(KeyCode.Space))
        {
            addForceBird();
        }
    }

    void FixedUpdate()
    {
        float dist = Vector2.Distance(transform.position, bird.position);

        if (dist < 4)
        {
            // The orbit direction is chosen only on a step where inside is still false, so it is
            // kept from the moment the bird enters the radius until it leaves it.
            if (!inside)
            {
                clockWise = isClockWise();
            }
            inside = true;      
            
            this.directionOfBirdFromPlanet = (transform.position - bird.position).normalized;

            bird.gameObject.GetComponent<Rigidbody2D>().AddForce(this.directionOfBirdFromPlanet * gravitationalForce);

            Vector2 directionOfPlanetFromBird = (transform.position - bird.position);
            Vector2 directionOfBirdFromPlanet = (bird.position - transform.position);

            // Crossing the vector toward the planet with the forward axis gives one perpendicular,
            // and crossing the vector away from it gives the opposite one, so the flag picks which
            // way the bird circles.
            Vector2 forward = clockWise ? Vector3.Cross(directionOfPlanetFromBird, Vector3.forward) : Vector3.Cross(directionOfBirdFromPlanet, Vector3.forward);

            // Lerping by the fixed step turns the heading a small part of the way toward the
            // tangent each step instead of snapping to it.
            bird.right = Vector2.Lerp(bird.right, forward, Time.fixedDeltaTime);
        }
        else
        {
            inside = false;
        }

        bird.gameObject.GetComponent<Rigidbody2D>().velocity = bird.right * 100 * Time.fixedDeltaTime;
    }

    bool isClockWise()
    {
        Vector2 directionOfPlanetFromBird = (transform.position - bird.position);
        Vector2 directionOfBirdFromPlanet = (bird.position - transform.position);

        Vector2 forward1 = Vector3.Cross(directionOfPlanetFromBird, Vector3.forward);
        Vector2 forward2 = Vector3.Cross(directionOfBirdFromPlanet, Vector3.forward);

        // The tangent nearer the current heading wins; e.g. a bird already heading along forward1
        // gives dist1 0 and returns true.
        float dist1 = Vector2.Distance(bird.right, forward1);
        float dist2 = Vector2.Distance(bird.right, forward2);

        if (dist1 < dist2)
            return true;
        return false;
    }

    void addForceBird()
    {
        bird.gameObject.GetComponent<Rigidbody2D>().AddForce(bird.right);
    }
}
