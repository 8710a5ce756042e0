using UnityEngine;

/// <summary>
/// Holds references to three SceneElement parts that make up a water object.
/// </summary>
public class WaterElement : MonoBehaviour {

    public SceneElement waterCollider;
    public SceneElement waterBase;
    public SceneElement waves;

}
