using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A bouncy piece that pushes the ball away from its centre on contact and plays a short squash
/// animation.
/// </summary>
public class Tire : Puzzle {

    private bool _isAnimating = false;
    public SpriteRenderer spriteRenderer;
    private int force = 2;

    public void Awake()
    {
        setMaterial(spriteRenderer.material);          
        base.Awake();
    }

    

    void OnCollisionEnter2D(Collision2D collision){        

        // Only the tag is checked, so anything tagged ball must also carry a Ball component.
        if(collision.collider.CompareTag("ball")){
            Ball ball = collision.collider.GetComponent<Ball>();        
        
            // A unit vector, so the impulse magnitude equals force (2) before the y adjustment.
            Vector2 dir = (ball.transform.position - this.transform.position).normalized;
            Vector2 velocity = ball.getRig().velocity;

            //if the ball is over the tire like a up and down into the tire
            if(dir.y < 0 && dir.y > -0.5f)
                dir.y *= 0.5f;                

            //AddForce instead of changing the velocity because the physics world will apply some force which in turn will change the velocity anyway
            ball.getRig().AddForce(dir * force,ForceMode2D.Impulse);            

            _isAnimating = true;
            // Each collision restarts the animation: an earlier one still running is stopped first.
            StopAllCoroutines();
            StartCoroutine(animateBouce());
        }
    }

    IEnumerator animateBouce()
    {
        var elapsed = 0f;

        transform.localScale = Vector2.one;

        // Shrinks by about 0.1 over 0.1 s, then grows back from 0.9 to 1 over another 0.1 s.
        while(elapsed <= .1f && _isAnimating)
        {
            transform.localScale = (Vector2)transform.localScale - Vector2.one * Time.deltaTime;
            elapsed += Time.deltaTime;
            yield return null;
        }
        elapsed = 0f;
        transform.localScale = new Vector2(.9f,.9f);
        while(elapsed <= .1f && _isAnimating)
        {
            transform.localScale = (Vector2)transform.localScale + Vector2.one * Time.deltaTime;
            elapsed += Time.deltaTime;
            yield return null;
        }

        transform.localScale = Vector2.one;
        _isAnimating = false;
    }
}
