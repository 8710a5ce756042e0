using UnityEngine;

/// <summary>
/// Component with no behaviour of its own; both callbacks are empty.
/// </summary>
public class SolutionsConfigs : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
