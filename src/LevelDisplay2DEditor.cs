/*
 * In edit mode as well as play, sets the configured sorting layer and order on the MeshRenderer at
 * Start.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LevelDisplay2DEditor : MonoBehaviour
{
    public string sortingLayerName;
    public int SortingOrder;

    private void Start()
    {
        gameObject.GetComponent<MeshRenderer>().sortingLayerName = sortingLayerName;
        gameObject.GetComponent<MeshRenderer>().sortingOrder = SortingOrder;
    }
}
