using UnityEngine;

/// <summary>
/// Where the level's ball starts. It makes the ball and puts it back there, at rest, on each reset.
/// </summary>
public class BallGuide : MonoBehaviour
{
    public Ball prefabBall;

    private Ball _ball;
    private Transform _parent;

    public Ball createBall(Transform parent)
    {
        if (_ball)
        {
            DestroyImmediate(_ball.gameObject);
        }

        _parent = parent;
        _ball = Instantiate(prefabBall.gameObject, transform.position, Quaternion.identity).GetComponent<Ball>();
        _ball.transform.SetParent(parent);
        reset();
        return _ball;
    }

    public Ball getBall()
    {
        return _ball;
    }

    public void play()
    {
        _ball.getRig().bodyType = RigidbodyType2D.Dynamic;
    }

    public void reset()
    {
        _ball.deattachRocket();
        _ball.setOrbitPlanet(null);
        _ball.transform.position = transform.position;
        _ball.getRig().velocity = Vector2.zero;
        _ball.getRig().bodyType = RigidbodyType2D.Static;
    }

    public void stop()
    {
        reset();
    }

    /// <summary>
    /// Takes the ball out of the level, so a copy of the level is made without it.
    /// </summary>
    public void detachBall()
    {
        _ball.transform.SetParent(null);
    }

    public void atachBall()
    {
        _ball.transform.SetParent(_parent);
    }
}
