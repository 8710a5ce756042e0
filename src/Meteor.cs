/*
 * A selectable body that stays kinematic while the game is stopped and falls under physics during
 * play. Update polls the GameManager every frame but reacts only when the play state changes.
 * Stopping restores the saved pose and clears all motion. In level creator mode, each start of
 * play first records the current pose as the one to return to, so moving the meteor in the editor
 * changes its start point.
 */
using UnityEngine;

public class Meteor : Selectable
{
    Vector2 initPosition;
    Quaternion initRotation;

    private bool _isOnPlay;

    // Use this for initialization
    void Start()
    {
        setInitialPosition();
        this.GetComponent<Rigidbody2D>().isKinematic = true;

        GetComponent<SpriteRenderer>().sortingLayerName = "Game";
    }

    private void setInitialPosition()
    {
        initPosition = transform.position;
        initRotation = transform.rotation;
    }

    void Update()
    {
        base.Update();

        if (!GameManager.instance.isOnPlay())
        {
            setIsOnPlay(false);
            return;
        }

        setIsOnPlay(true);
    }

    void reset()
    {
        GetComponent<Rigidbody2D>().isKinematic = true;
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        GetComponent<Rigidbody2D>().angularVelocity = 0;
        transform.position = initPosition;
        transform.rotation = initRotation;
    }

    void setIsOnPlay(bool isPlaying)
    {
        // Edge detection: OnPlay and OnStop each fire once per change, not on every frame.
        if (isPlaying && !_isOnPlay)
        {
            _isOnPlay = isPlaying;
            OnPlay();
        }
        else if (!isPlaying && _isOnPlay)
        {
            _isOnPlay = isPlaying;
            OnStop();
        }
    }

    void OnPlay()
    {
        GetComponent<Rigidbody2D>().isKinematic = false;

        if (GameManager.instance.isLevelCreatorMode())
        {
            setInitialPosition();
        }
    }

    void OnStop()
    {
        reset();
    }
}
