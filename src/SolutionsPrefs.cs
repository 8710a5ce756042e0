/*
 * Scene singleton that holds how solution markers look: one sprite per piece type, a tint per
 * world, and a sorting layer and order. Awake stores the instance, so getInstance returns null
 * until one has woken, and a later instance replaces the earlier one.
 */
using UnityEngine;

public class SolutionsPrefs : MonoBehaviour

{
    public Color color_earth;
    public Color color_space;

    public string sortingLayer;
    public int sortingLayer_id;

    public Sprite solution_wood;
    public Sprite solution_metal;
    public Sprite solution_tringle;
    public Sprite solution_tire;
    public Sprite solution_trunk;
    public Sprite solution_impulse;
    public Sprite solution_gravityChanger;
    public Sprite solution_rocket;


    static SolutionsPrefs _instance;


    void Awake()
    {
        _instance = this;
    }


    public static SolutionsPrefs getInstance()
    {
        return _instance;
    }

    public Sprite getSpriteByType(Puzzle.TYPE type)
    {
        // Maps each Puzzle.TYPE to its sprite field. A value outside the listed cases gets null.
        switch (type)
        {
            case Puzzle.TYPE.wood: return solution_wood;
            case Puzzle.TYPE.trunk: return solution_trunk;
            case Puzzle.TYPE.triangle_wood: return solution_tringle;
            case Puzzle.TYPE.tire: return solution_tire;
            case Puzzle.TYPE.metal: return solution_metal;
            case Puzzle.TYPE.impulse: return solution_impulse;
            case Puzzle.TYPE.gravityChanger: return solution_gravityChanger;
            case Puzzle.TYPE.rocket: return solution_rocket;
        }
        return null;
    }

    public Color getColor()
    {
        // Reads the current level's world from GameManager, so a level must be loaded. Any world
        // other than earth or space gets the earth colour.
        switch (GameManager.instance.getLevel().world)
        {
            case GameManager.Worlds.earth:
                {
                    return color_earth;
                }
            case GameManager.Worlds.space:
                {
                    return color_space;
                }
            default: return color_earth;
        }
    }

    public string getSortingLayer()
    {
        return sortingLayer;
    }

    public int getSortingLayerId()
    {
        return sortingLayer_id;
    }
}
