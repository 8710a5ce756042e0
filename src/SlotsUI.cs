/*
 * Fills a container with slot widgets, one per puzzle piece type, each with an icon, a tint and a
 * count. buildSlot instantiates the prefab under this transform, sets its type, sprite and color,
 * then passes the count to the slot's refresh. clear deletes all children so a new set can be
 * built, and getSlotsPuzzles returns the slots under the container.
 */
using UnityEngine;
using UnityEngine.UI;
using utils;
public class SlotsUI : MonoBehaviour
{

    public Color color;
    public SlotPuzzle prefab_SlotUi;

    public Sprite icon_rectangle_wood;
    public Sprite icon_rectangle_metal;
    public Sprite icon_triangle_wood;
    public Sprite icon_tire;
    public Sprite icon_trunk;
    public Sprite icon_impulse;
    public Sprite icon_gravity_changer;
    public Sprite icon_rocket;

    public void clear()
    {
        utils.Utils.deleteChildren(transform);
    }

    public void buildSlot(int count, Puzzle.TYPE typePuzzle)
    {
        
        GameObject instance = Instantiate(prefab_SlotUi.gameObject,Vector2.zero, Quaternion.identity);
        
        // Passing false keeps the prefab's local layout values instead of its world position,
        // which is what a UI parent needs.
        instance.transform.SetParent(transform, false);

        SlotPuzzle slotUi = instance.GetComponent<SlotPuzzle>();
        slotUi.type = typePuzzle;
        slotUi.icon.sprite = getSprite(typePuzzle);
        slotUi.icon.color = getColor(typePuzzle);
        slotUi.refresh(count);

       
        
    }

    Sprite getSprite(Puzzle.TYPE type)
    {
        // A type with no case below leaves the sprite null.
        Sprite sprite = null;
        switch(type)
        {
            case Puzzle.TYPE.wood:
                sprite = icon_rectangle_wood;
                break;
            case Puzzle.TYPE.metal:
                sprite = icon_rectangle_metal;
                break;
            case Puzzle.TYPE.triangle_wood:
                sprite = icon_triangle_wood;
                break;
            case Puzzle.TYPE.tire:
                sprite = icon_tire;
                break;
            case Puzzle.TYPE.trunk:
                sprite = icon_trunk;
                break;
            case Puzzle.TYPE.impulse:
                sprite = icon_impulse;
                break;
            case Puzzle.TYPE.gravityChanger:
                sprite = icon_gravity_changer;
                break;
            case Puzzle.TYPE.rocket:
                sprite = icon_rocket;
                break;
            
        }

        return sprite;
    }

    public Color getColor(Puzzle.TYPE type)
    {
        // Only trunk, impulse and rocket take the inspector color; every other type stays white,
        // e.g. wood shows its icon untinted.
        Color color = Color.white;

        switch(type)
        {            
            case Puzzle.TYPE.trunk:
            case Puzzle.TYPE.impulse:
            case Puzzle.TYPE.rocket:
                color = this.color;
                break;            
        }
        return color;
    }

    public SlotPuzzle[] getSlotsPuzzles()
    {
        return  GetComponentsInChildren<SlotPuzzle>();
    }
}
