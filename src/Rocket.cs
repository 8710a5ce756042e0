using UnityEngine;

/// <summary>
/// Launcher piece. A ball touching it gets a new ship that lasts 5 s at speed 3 along this piece's
/// rotation.
/// </summary>
public class Rocket : Puzzle
{
    public SpaceShip prefSpaceShip;


    private Ball _ball;

    //
    //	FUNCTIONS
    //
    public  void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// Damente que damos muita força na super velcidade e deixar igual foguete :)
    /// </summary>
    public void OnTriggerEnter2D(Collider2D colision)
    {
        if (colision.CompareTag("ball"))
        {
            _ball = colision.GetComponent<Ball>();

           float velocity = 3f;
            //verifica se a bola e um porta foguete;

            SpaceShip porta = _ball.attachedRocket();
            // A ball carries one ship at a time, so the old one is removed before another is
            // attached.
            if (porta)
            {
                porta.destroy();
            }
            
            //Cria a nova instancia e acelera ela;
            createSpaceShip(_ball, 5f, velocity, transform.rotation);
        }
    }

    private void createSpaceShip(Ball ball, float lifeTime, float velocity, Quaternion rotation)
    {
        // The ball snaps to the launcher centre, so every launch starts from the same point.
        ball.transform.position = transform.position;
        SpaceShip sp = GameObject.Instantiate(prefSpaceShip.gameObject, Vector2.zero, Quaternion.identity).GetComponent<SpaceShip>();
        ball.setRocket(sp);
       
        //SOU A NAVE AGORA CONTROLO A ARMA :)
        sp.start(ball.getRig(), lifeTime, velocity,rotation);
    }
}
