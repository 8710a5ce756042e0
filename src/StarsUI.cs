/*
 * Shows a star count as plain text in the assigned Text field.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarsUI : MonoBehaviour {
    public Text txtStars;
	
	public void setStars(int stars)
    {
        txtStars.text = ""+stars;
    }
}
