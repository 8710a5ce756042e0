/*
 * Placeable physics piece whose body stays frozen while the player edits it and moves freely
 * during a run. Init and Play record the current pose, and Play also makes the Rigidbody2D
 * Dynamic. Stop puts the recorded pose back and makes the body Static again, so Init or Play must
 * run before Stop.
 */
using UnityEngine;

public class Puzzle : Selectable
{
    /// <summary>
    /// Kind of piece. PuzzleSolution and SolutionsPrefs pick sprites by it, and SandBox picks the
    /// prefab to spawn by it.
    /// </summary>
    public enum TYPE
    {
        wood,
        metal,
        triangle_wood,
        tire,
        trunk,
        impulse,
        gravityChanger,
        rocket,
    }

    public TYPE type;
    public Sprite spriteSolution;

    private Rigidbody2D _rigidBody;

    private Vector2 _positionBeforePlay;
    private Quaternion _quaternionBeforePlay;
    private Collider2D _collider;

    //
    //	FUNCTIONS
    //
    public void Awake()
    {

    }

    /// <summary>
    /// Chama ao iniciar a cena
    /// </summary>
    public void Init()
    {
        _positionBeforePlay = transform.position;
        _quaternionBeforePlay = transform.rotation;

        if (getRig())
        {
            getRig().bodyType = RigidbodyType2D.Static;
        }
    }

    public void Play()
    {
        _positionBeforePlay = transform.position;
        _quaternionBeforePlay = transform.rotation;

        if (getRig())
        {
            getRig().bodyType = RigidbodyType2D.Dynamic;
        }
    }

    public void Stop()
    {
        transform.position = _positionBeforePlay;
        transform.rotation = _quaternionBeforePlay;

        if (getRig())
        {
            getRig().bodyType = RigidbodyType2D.Static;
        }
    }

    /// <summary>
    /// Looks up the Rigidbody2D once and caches it. It returns null when there is none, so Init,
    /// Play and Stop test it first.
    /// </summary>
    public Rigidbody2D getRig()
    {
        if (!_rigidBody)
        {
            _rigidBody = GetComponent<Rigidbody2D>();
        }
        return _rigidBody;
    }
    public Collider2D getCollider()
    {
        if (!_collider)
        {
            _collider = GetComponent<Collider2D>();
        }
        return _collider;
    }
}
