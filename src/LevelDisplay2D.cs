/*
 * Shows a level number on a TextMesh and, at Awake, puts its MeshRenderer on the configured
 * sorting layer and order so it sorts among sprites.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelDisplay2D : MonoBehaviour
{
    public string sortingLayerName;
    public int SortingOrder;

    private TextMesh _text;

    void Awake()
    {
        gameObject.GetComponent<MeshRenderer>().sortingLayerName = sortingLayerName;
        gameObject.GetComponent<MeshRenderer>().sortingOrder = SortingOrder;
    }

    public void setLevel(int level)
    {
        if (!_text) _text = GetComponent<TextMesh>();
        _text.text = "" + level;
    }

    public void setFont(Font font, Color color)
    {
        // Uses the TextMesh cached by setLevel, so setLevel must have run first; the object is off
        // while font, size, color and material change.
        _text.gameObject.SetActive(false);
        _text.fontSize = 32;
        _text.color = color;
        _text.richText = false;
        _text.GetComponent<MeshRenderer>().material = null;
        _text.font = font;
        _text.gameObject.SetActive(true);
    }
}
