/*
 * Shows one world tile as locked (lock icon and band visible, stars panel hidden) or unlocked,
 * fills its star texts, and passes clicks to the worlds form. Awake locks every tile, so unlocking
 * has to come after Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorldUI : MonoBehaviour
{
    /// <summary>
    /// Only lockWorld and unlockWorld change this flag, together with the visuals.
    /// </summary>
    private bool _locked = true;

    public GameManager.Worlds world;
    public Text txtStarsNeeded;
    public Text txtStars;
    public RectTransform recBand;
    public RectTransform recPanelStars;
    public Image iconLock;

    public void Awake()
    {
        lockWorld();
    }

    public void setStarsNeededToUnlock(int stars)
    {
        txtStarsNeeded.text = stars.ToString();
    }
    public void setStars(int stars, int starsWorld)
    {
        // For example, stars 5 and starsWorld 12 display "5/12".
        txtStars.text = stars + "/" + starsWorld;
    }
    public void unlockWorld()
    {
        _locked = false;        
        iconLock.gameObject.SetActive(false);
        recBand.gameObject.SetActive(false);
        recPanelStars.gameObject.SetActive(true);
    }
    public void lockWorld()
    {
        _locked = true;
        iconLock.gameObject.SetActive(true);
        recBand.gameObject.SetActive(true);
        recPanelStars.gameObject.SetActive(false);
    }

    public bool isLocked()
    {
        return _locked;
    }

    public void OnClick()
    {
        // Passes the tile itself, so the form can read its world and its locked state.
        FormManager.instance.worldsForm.OnClickWorld(this);
    }
}
