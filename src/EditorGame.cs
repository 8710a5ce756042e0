using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Editing between runs: one piece at a time is selected, carries the handle and follows a held
/// pointer. Play ends editing and Stop resumes it.
/// </summary>
public class EditorGame : MonoBehaviour
{
    public EditorSelectable editorSelectable;

    private Selectable _selected;
    private bool _isEditing = true;

    void Update()
    {
        if (!_isEditing || !_selected || !_selected.isEditable())
        {
            return;
        }

        Vector3 pointer;
        if (Input.touchCount > 0)
        {
            pointer = Input.GetTouch(0).position;
        }
        else if (Input.GetMouseButton(0))
        {
            pointer = Input.mousePosition;
        }
        else
        {
            return;
        }

        Vector3 position = Camera.main.ScreenToWorldPoint(pointer);
        position.z = _selected.transform.position.z;
        _selected.transform.position = position;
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
        _isEditing = false;
    }

    public void Stop()
    {
        _isEditing = true;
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
