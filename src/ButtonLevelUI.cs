/*
 * Shows one level button in a level grid: its number, up to three stars and a lock state. setLevel
 * stores the id that other code uses to match saved level data, and load applies the saved stars
 * and lock flag. Locking hides the number and the star panel and clears the stars, so stars set
 * before Lock are lost. Unlocking shows the panel again but does not bring the stars back.
 */
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.Events;

public class ButtonLevelUI : MonoBehaviour
{
    public Image bg;
    public Text txtLevel;
    public Image imgLock;
    public RectTransform panelStars;
    public Image[] starsActive;
    private bool _isLocked = false;
    
    private int _idLevel;


    public void Start()
    {
        GetComponent<Button>().onClick.AddListener(() => {
            // The click sound plays only when a SoundClick instance exists, so the button still
            // works in scenes without one.
            if(SoundClick.instance)
            {
                SoundClick.instance.OnClick();
            }
        });
    }
    
    public int getIdLevel()
    {
        return _idLevel;
    }

    public void load(Persistence.Level level)
    {            
        setStars(level.strs);
        if(level.lkd){
            Lock();
        }else{
            UnLock();
        }
        
    }

    public bool isLocked()
    {
        return _isLocked;
    }
    
    public void setLevel(int idLevel)
    {
        txtLevel.text = idLevel.ToString();
        _idLevel = idLevel;
    }

    /// <summary>
    /// A count of 0 or less lights no star and 3 or more lights all three; e.g. 2 lights the first
    /// two.
    /// </summary>
    public void setStars(int stars)
    {
        starsActive[0].enabled = stars >= 1;
        starsActive[1].enabled = stars >= 2;
        starsActive[2].enabled = stars >= 3;
    }

    public void setColorBg(Color color){
        bg.color = color;
    }


    public void Lock(){
        _isLocked = true;
        OnLock(_isLocked);
    }
    public void UnLock(){        
        _isLocked = false;
        OnLock(_isLocked);
    }

    private void OnLock(bool isLock)
    {
        if(isLock)
        {
            imgLock.enabled = true;
            panelStars.gameObject.SetActive(false);
            txtLevel.enabled = false;                   
            setStars(0);
            
        }else{
            imgLock.enabled = false;
            panelStars.gameObject.SetActive(true);
            txtLevel.enabled = true;
            
        }
        _isLocked = isLock;

    }
}
