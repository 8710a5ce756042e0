using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Holds no members.
/// </summary>
public class AdsManager_old
{
}
