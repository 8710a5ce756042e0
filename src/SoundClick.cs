/*
 * Plays the click sound through this object's AudioSource, reachable through the static instance.
 */
using UnityEngine;

public class SoundClick : MonoBehaviour
{
    public static SoundClick instance;

    void Awake()
    {
        // If several SoundClick objects wake, instance keeps the last one.
        instance = this;
    }

    public void OnClick()
    {
        GetComponent<AudioSource>().Play();
    }
}
