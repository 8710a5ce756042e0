/*
 * Marker that shows where a piece belongs. build copies a piece's sprite, local transform, name
 * and type. Start then fills in a missing sprite from SolutionsPrefs by type and applies the
 * shared tint and sorting settings. Call createInstance and then build before Start runs, because
 * Start only looks up a sprite when none is set.
 */
using UnityEngine;

public class PuzzleSolution : MonoBehaviour
{

    public Puzzle.TYPE type;
    private SpriteRenderer _sprite;

    //
    //	MONO
    //
    public void Start()
    {
        if (getSpriteRenderer() && getSpriteRenderer().sprite == null)
        {
            Sprite sprite = SolutionsPrefs.getInstance().getSpriteByType(type);
            getSpriteRenderer().sprite = sprite;
        }

        // The tint comes from the current level's world through SolutionsPrefs.getColor, so a
        // level must be loaded when Start runs.
        getSpriteRenderer().color = SolutionsPrefs.getInstance().getColor();
        getSpriteRenderer().sortingLayerName = SolutionsPrefs.getInstance().getSortingLayer();
        getSpriteRenderer().sortingOrder = SolutionsPrefs.getInstance().getSortingLayerId();
    }

    //
    //	FACTORY
    //
    public static PuzzleSolution createInstance()
    {
        GameObject gp = new GameObject();
        gp.AddComponent<PuzzleSolution>();
        gp.AddComponent<SpriteRenderer>();
        return gp.GetComponent<PuzzleSolution>();
    }
    public PuzzleSolution build(Puzzle puzzle)
    {
        GetComponent<SpriteRenderer>().sprite = puzzle.spriteSolution;
        transform.localPosition = puzzle.transform.localPosition;
        transform.localRotation = puzzle.transform.localRotation;
        transform.localScale = puzzle.transform.localScale;
        name = puzzle.type.ToString();
       
        type = puzzle.type;
        return this;
    }
    private SpriteRenderer getSpriteRenderer()
    {
        if (!_sprite)
        {
            _sprite = GetComponent<SpriteRenderer>();
        }
        return _sprite;
    }
}
