/*
 * Per-level sky color, gravity and text color; Level.configure applies the first two.
 */
using UnityEngine;

public class LevelSettings : MonoBehaviour
{
    public Color skyColor = Color.white;
    public Vector3 gravity = new Vector3(0, -30, 0);
    public Color textColor = Color.white;
}
