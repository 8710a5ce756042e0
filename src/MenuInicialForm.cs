/*
 * Main menu panel: toggles itself, swaps to the level creator, shares the store link after a delay
 * and forwards rating.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

using Communs;
using static Persistence;

public class MenuInicialForm : MonoBehaviour
{

    public LevelCreator levelcreator;
    public Button btnLevelCreator;
	public Button btnRate;
    
	public void show()
    {
        gameObject.SetActive(true);
		// Level creator button appears only off mobile platforms.
		btnLevelCreator.gameObject.SetActive(!Application.isMobilePlatform);
	}

    public void hide()
    {
        gameObject.SetActive(false);
    }

    public void OnClickLevelCreator()
    {
        levelcreator.gameObject.SetActive(true);
        hide();
    }

    public void OnClickShare()
    {
        StartCoroutine(share());
    }

	public void OnClickRate()
    {
        APP.rate();
    }

    IEnumerator share()
    {
        // Share and analytics run 0.5 s after the click.
        yield return new WaitForSeconds(0.5f);
        ShareUtils.share("Gravitysics", APP.instance.getLinkStore());
        Analytics.share();
    }

	bool shouldShowRateButtonOnMenu(int lastLevel)
	{
        // E.g. lastLevel 10, not yet rated, gives true; lastLevel 9 gives false.
        return lastLevel >= 10 && !(DataBase.getAlreadyRated());
	}

}
