using UnityEngine;

/// <summary>
/// The report's rate-or-share button: it asks for a rating from level 10 on while none is stored,
/// as the menu's rate button does, and offers sharing otherwise.
/// </summary>
public class ButtonRateShare : MonoBehaviour
{
    public bool isRating;
    public GameObject rateLook;
    public GameObject shareLook;

    public void show(GameManager.MatchInfo info)
    {
        isRating = info.IDLevel >= 10 && !Persistence.getRated();
        rateLook.SetActive(isRating);
        shareLook.SetActive(!isRating);
    }
}
