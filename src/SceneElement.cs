/*
 * A selectable scene block: Awake sets its sprite draw mode, and in tiled mode one size value
 * sizes both the sprite and the box collider. OnValidate applies that size when it is edited in
 * the inspector, and setSize reuses it at runtime.
 */
using UnityEngine;

public class SceneElement : Selectable
{
    public SpriteDrawMode drawMode = SpriteDrawMode.Tiled;
    public bool collisible = true;

    [SerializeField] private Vector2 size = Vector2.one;
    public static Vector2 Size { get; set; }

    BoxCollider2D _collider;
    SpriteRenderer _spriteRenderer;

    // Use this for initialization
    public void Awake()
    {
        getSpriteRenderer().drawMode = drawMode;
    }

    void OnValidate()
    {
        // In other draw modes the size is stored but is not applied to the sprite or the collider.
        if (drawMode == SpriteDrawMode.Tiled)
        {
            if (getSpriteRenderer())
                getSpriteRenderer().size = size;
            if (getCollider())
                getCollider().size = size;
        }
    }

    public void Update()
    {
        base.Update();
    }

    BoxCollider2D getCollider()
    {
        // Cached after the first successful lookup; if the component is absent, the null checks in
        // OnValidate skip it.
        if (!_collider)
            _collider = GetComponent<BoxCollider2D>();
        return _collider;
    }

    SpriteRenderer getSpriteRenderer()
    {
        if (!_spriteRenderer)
            _spriteRenderer = GetComponent<SpriteRenderer>();
        return _spriteRenderer;
    }

    public void setSize(Vector2 size)
    {
        this.size = size;
        OnValidate();
    }

    public Vector2 getSize()
    {
        return size;
    }
}
