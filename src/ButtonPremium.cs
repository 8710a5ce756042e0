/*
 * Each time the button is enabled, it hides the ads icon for premium players and shows it
 * otherwise, if an icon is assigned.
 */
using UnityEngine;

public class ButtonPremium : MonoBehaviour
{        
    public RectTransform iconAds;

	private void OnEnable() 
	{
		if(iconAds)
        {
            if(Persistence.isPremium())
            {
                iconAds.gameObject.SetActive(false);
            }else
            {
                iconAds.gameObject.SetActive(true);
            }
        }
	}
}
