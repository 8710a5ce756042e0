using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Editing between runs: one piece at a time is selected and carries the handle. A press selects
/// what it begins on, and only that piece follows the pointer until the press ends. Editing
/// pauses while the game is on play.
/// </summary>
public class EditorGame : MonoBehaviour
{
    public EditorSelectable editorSelectable;

    private Selectable _selected;
    private Selectable _dragged;

    void Update()
    {
        if (GameManager.instance.isOnPlay())
        {
            return;
        }

        Vector3 pointer;
        bool began;
        bool ended = false;
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            pointer = touch.position;
            began = touch.phase == TouchPhase.Began;
            ended = touch.phase == TouchPhase.Ended;
        }
        else if (Input.GetMouseButton(0))
        {
            pointer = Input.mousePosition;
            began = Input.GetMouseButtonDown(0);
        }
        else
        {
            _dragged = null;
            return;
        }

        Vector3 position = Camera.main.ScreenToWorldPoint(pointer);
        if (began)
        {
            _dragged = pick(position);
            if (_dragged)
            {
                select(_dragged);
            }
        }
        if (_dragged && _dragged.isEditable())
        {
            position.z = _dragged.transform.position.z;
            _dragged.transform.position = position;
        }
        if (ended)
        {
            _dragged = null;
        }
    }

    /// <summary>
    /// A placed piece under the point; in the level creator, any of the level's selectables too.
    /// </summary>
    private Selectable pick(Vector2 point)
    {
        foreach (Collider2D collider in Physics2D.OverlapPointAll(point))
        {
            Selectable selectable = collider.GetComponent<Selectable>();
            if (selectable && (selectable is Puzzle || GameManager.instance.isLevelCreatorMode()))
            {
                return selectable;
            }
        }
        return null;
    }

    /// <summary>
    /// Null clears the selection and hides the handle.
    /// </summary>
    public void select(Selectable s)
    {
        if (_selected)
        {
            _selected.disconnectEditor();
        }
        _selected = s;
        if (_selected)
        {
            _selected.connectEditor(editorSelectable);
        }
        else
        {
            editorSelectable.hide();
        }
    }

    public void Play()
    {
        select(null);
        _dragged = null;
    }

    /// <summary>
    /// Editing resumes by itself once the game is off play.
    /// </summary>
    public void Stop()
    {
    }

    /// <summary>
    /// Tints the handle in the level's text colour.
    /// </summary>
    public void configure(Color color)
    {
        foreach (Image image in editorSelectable.GetComponentsInChildren<Image>(true))
        {
            image.color = color;
        }
    }

    /// <summary>
    /// The selected piece goes back to its slot.
    /// </summary>
    public void OnClickDelete()
    {
        Puzzle puzzle = _selected as Puzzle;
        if (!puzzle)
        {
            return;
        }
        select(null);
        GameManager.instance.deletePuzzle(puzzle);
    }
}
