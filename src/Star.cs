/*
 * Collectible star. init brings it back. hit counts it only once, plays one of three sounds chosen
 * by how many stars were already collected, hides the sprite, tells GameManager, and turns the
 * object off three seconds later.
 */
using UnityEngine;
using UnityEngine.UI;
using Communs;

public class Star : Selectable
{
    private bool _dead;

    public void init()
    {
        _dead = false;
        gameObject.SetActive(true);
        GetComponentInChildren<SpriteRenderer>().enabled = true;
    }

    public bool hit()
    {
        // _dead stops the same star from being counted twice, so later hits return false.
        if (_dead == false)
        {
            GetComponent<AudioSource>().pitch = 1f;
            GetComponent<AudioSource>().volume = 0.2f;
            int starsCount = GameManager.instance.getMatchInfo().starsCollected;
            if (starsCount == 0)
            {
                GetComponent<AudioSource>().PlayOneShot(GameManager.instance.clip_collect_star_1);
            }
            else if (starsCount == 1)
            {
                GetComponent<AudioSource>().PlayOneShot(GameManager.instance.clip_collect_star_2);
            }
            else if (starsCount == 2)
            {
                GetComponent<AudioSource>().PlayOneShot(GameManager.instance.clip_collect_star_3);
            }

            GetComponentInChildren<SpriteRenderer>().enabled = false;
            Invoke("kill", 3);
            _dead = true;

            GameManager.instance.addStarCollected();
            return true;
        }
        return false;

    }

    /// <summary>
    /// Checks _dead again so that a star brought back by init within the three seconds stays
    /// active.
    /// </summary>
    void kill() { if (_dead == true) { gameObject.SetActive(false); } }
}
