using UnityEngine;

/// <summary>
/// The on-screen handle over the selected piece; its Delete button calls EditorGame.OnClickDelete.
/// </summary>
public class EditorSelectable : MonoBehaviour
{
    public void show()
    {
        gameObject.SetActive(true);
    }

    public void hide()
    {
        gameObject.SetActive(false);
    }
}
