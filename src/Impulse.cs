/*
 * A launch pad piece: when the ball enters its trigger, it is moved to the pad's centre, its
 * velocity is cleared, and it is fired along the pad's right axis, with less force in the space
 * world. Start tints every child sprite by world, and an animator trigger plays on each launch.
 */
using UnityEngine;

public class Impulse : Puzzle
{   

    [Header("Colors")]
    public Color earth_color;
    public Color space_color;
    private float force_space = 0.5F;
    private float force_earth = 2;

    private Rigidbody2D _ball;
    private bool _isActive;
    private Animator _animator;

    public void Awake()
    {
        base.Awake();        
    }

    public void Start()
    {
        if(GameManager.instance.getLevel().world == GameManager.Worlds.space)
        {
            configure(space_color);
        } else
        {
            configure(earth_color);
        }        
    }

    public void OnTriggerEnter2D(Collider2D colision)
    {
        if (colision.CompareTag("ball"))
        {
            _ball = colision.GetComponent<Rigidbody2D>();
            impulse();
            getAnimator().SetTrigger("impulse");
        }
    }

    private void impulse()
    {
        // Moving the ball to the centre and zeroing its velocity makes each launch the same from
        // any approach; a ball carrying a rocket drops it before the push.
        _ball.transform.position = transform.position;
        _ball.velocity = Vector2.zero;
        Level level = GameManager.instance.getLevel();
        // A null level falls back to the earth force.
        float force = (level != null && level.world == GameManager.Worlds.space) ? force_space : force_earth;
        Vector2 direction = transform.right * force;
        Ball ball = _ball.gameObject.GetComponent<Ball>();        
        if (ball && ball.attachedRocket() != null) {                                               
            ball.deattachRocket();
        }
        _ball.AddForce(direction , ForceMode2D.Impulse);

        // _isActive stays true for 0.5 s after a launch, and launches within that time do not
        // restart the timer.
        if (!_isActive)
        {
            OnActive();
        }
    }

    private void OnActive()
    {
        _isActive = true;
        Invoke("OnInactive", 0.5F);
    }
    private void OnInactive()
    {
        _isActive = false;
    }

    /// <summary>
    /// Looks up the Animator on first use and keeps it.
    /// </summary>
    private Animator getAnimator()
    {
        if (!_animator)
        {
            _animator = GetComponent<Animator>();
        }
        return _animator;
    }
    private void configure(Color color)
    {               
        foreach(SpriteRenderer renderer in GetComponentsInChildren<SpriteRenderer>()) {            
            renderer.color = color;
        }
    }
}
