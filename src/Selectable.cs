/*
 * Selection behaviour shared by placeable objects. connectEditor marks the object selected, which
 * turns on the outline shader flag, and Update then keeps the editor widget over it in screen
 * space. disconnectEditor undoes this and hides the widget. The outline uses a material copy made
 * for this object on first use, and reinitMaterial puts the shared original back.
 */
using UnityEngine;

public class Selectable : MonoBehaviour
{

    private bool _isSelected;
    private EditorSelectable _editorSelectable;
    private Material _materialCache;
    private Material _materialOriginal;
    private bool _isEditable = true;

    /// <summary>
    /// Optional per-frame hook that Update runs before it moves the widget.
    /// </summary>
    private UpdateHandle _updateHandle;
    //
    //	MONO
    //
    public void Update()
    {
        if (_updateHandle != null)
        {
            _updateHandle.updateHandle();
        }
        setPosition();
    }
        
    public void setIsEditable(bool isEditable)
    {
        _isEditable = isEditable;
    }

    /// <summary>
    /// Atualizar a posição do editorSelectable
    /// </summary>
    private void setPosition()
    {
        if (_isSelected && _editorSelectable)
        {
            // The widget lives in screen space, so the world position goes through the main camera
            // each frame.
            Vector2 pos = Camera.main.WorldToScreenPoint(transform.position);
            _editorSelectable.transform.position = pos;
        }
    }

    public bool isEditable()
    {
        return _isEditable;
    }

    private void setIsSelected(bool isSelected)
    {
        // OnSelected fires only when the state changes, so repeated connect or disconnect calls
        // don't touch the material again.
        if (_isSelected != isSelected)
        {
            OnSelected(isSelected);
        }
        _isSelected = isSelected;
    }
    public bool getIsSelected()
    {
        return _isSelected;
    }

    public void OnSelected(bool isSelected)
    {

        if (getMaterial())
        {
            getMaterial().SetFloat("_ShowOutLine", isSelected ? 1 : 0);
        }
    }

    public Material getMaterial()
    {

        if (!_materialCache)
        {
            SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
            if (spriteRenderer)
            {
                _materialOriginal = spriteRenderer.sharedMaterial;
                // Reading material gives this renderer its own instance, so the outline flag
                // changes only this object. sharedMaterial is kept so it can be restored later.
                _materialCache = spriteRenderer.material;
            }
        }

        return _materialCache;
    }

    public void reinitMaterial()
    {
        SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
        if (_materialOriginal && spriteRenderer)
        {
            spriteRenderer.material = _materialOriginal;
            // Clearing the cache makes the next getMaterial call create a fresh instance.
            _materialCache = null;
        }
    }

    public void setMaterial(Material material)
    {
        _materialCache = material;
    }

    public void connectEditor(EditorSelectable editor)
    {
        setIsSelected(true);
        _editorSelectable = editor;
        if (_editorSelectable)
        {
            setPosition();
            _editorSelectable.show();
        }
    }

    public void disconnectEditor()
    {
        setIsSelected(false);
        if (_editorSelectable)
        {
            _editorSelectable.hide();
        }
        _editorSelectable = null;
    }

    public interface UpdateHandle
    {
        void updateHandle();
    }
}
