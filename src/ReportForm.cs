/*
 * End-of-level report panel. show hides the main panel and the congratulation banner, turns this
 * object on, and starts a coroutine. On a first-time three-star clear, that coroutine plays the
 * win sound and shows a random translated congratulation for 2.8 seconds before it reveals the
 * level number and stars. showForm also stores the world, level and next-level ids that the click
 * handlers use later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ReportForm : MonoBehaviour
{

    private bool _isShowing;

    public GameObject mainForm;
    public CongratsForm congratsForm;
    public Text txtNumber;
    public Image[] stars;
    public Sprite starActive;
    public Sprite starInactive;
    public Color colorStarInactive;
    public Color colorStarActive;

    public ButtonRateShare btnRateShare;

    public AudioClip clip_won;

    //porque vou criar o sistema do relatorio no começo da fase, anteriormente ele é criado quando ja venceu.
    private int _idLevelNext = -1;

    /// <summary>
    /// Both stay -1 until showForm copies them from the match info. OnClickNextLevel and the share
    /// analytics read them.
    /// </summary>
    private int _currentIdWorld = -1;
    private int _currentIdLevel = -1;


    /// <summary>
    /// Translation keys for the banner. getKeyCongrats picks one at random, so each key added here
    /// is one more possible message.
    /// </summary>
    private string[] congrats_keys = new string[]
    {
        "congrats_1",
        "congrats_2",
        "congrats_3",
        "congrats_4",
        "congrats_5"
    };

    void Start()
    {
    }

    void mock()
    {
        Debug.LogError("Mock ReporFrom ligado!!!");
        GameManager.MatchInfo matchInfo = new GameManager.MatchInfo();
        matchInfo.starsCollected = 3;
        matchInfo.setLevel(0, 10);
        show(matchInfo);
    }

    public void show(GameManager.MatchInfo info)
    {
        mainForm.SetActive(false);
        congratsForm.hide();

        _isShowing = true;
        gameObject.SetActive(true);
        btnRateShare.show(info);

        StartCoroutine(start(info));
    }

    /// <summary>
    /// Waits for the whole congratulation sequence before it shows the form. Without the three-star
    /// first clear, the form appears at once.
    /// </summary>
    IEnumerator start(GameManager.MatchInfo info)
    {
        if (info.starsCollected == 3 && info.firstTimeCompleting == true)
        {
            string key = getKeyCongrats();
            string text = Translator.Translator.instance().translate(key).ToUpper();
            yield return StartCoroutine(showCongratulations(text));
        }

        yield return StartCoroutine(showForm(info));

    }

    IEnumerator showCongratulations(string text)
    {
        // Needs an AudioSource on this object. The banner appears after 0.3 s and hides 2.5 s
        // later, so the sequence lasts 2.8 s.
        this.GetComponent<AudioSource>().PlayOneShot(clip_won);
        yield return new WaitForSeconds(0.3f);
        congratsForm.show(text);
        yield return new WaitForSeconds(2.5f);
        congratsForm.hide();
    }

    IEnumerator showForm(GameManager.MatchInfo info)
    {

        mainForm.SetActive(true);
        txtNumber.text = info.IDLevel.ToString();

        // Star i is lit when starsCollected > i. For example, 2 stars lights stars[0] and stars[1]
        // and leaves stars[2] inactive. The array needs at least three entries.
        stars[0].sprite = info.starsCollected > 0 ? starActive : starInactive;
        stars[0].color = info.starsCollected > 0 ? colorStarActive : colorStarInactive;
        stars[1].sprite = info.starsCollected > 1 ? starActive : starInactive;
        stars[1].color = info.starsCollected > 1 ? colorStarActive : colorStarInactive;
        stars[2].sprite = info.starsCollected > 2 ? starActive : starInactive;
        stars[2].color = info.starsCollected > 2 ? colorStarActive : colorStarInactive;

        _currentIdLevel = info.IDLevel;
        _currentIdWorld = info.idWorld;

        _idLevelNext = GameManager.instance.getNextLevel(info.idWorld, info.IDLevel);
        yield return new WaitForSeconds(0.5f);
    }

    public void hide()
    {
        _isShowing = false;
        gameObject.SetActive(false);
    }

    public bool isShowing()
    {
        return _isShowing;
    }

    //
    //	CLICKS
    //
    public void OnClickContinue()
    {
        Application.LoadLevel(0);
    }

    public void OnClickNextLevel()
    {
        // If the stored next id is not a level of the stored world, the worlds screen opens and
        // this form stays up. Otherwise the next level loads and the form hides.
        if (!GameManager.instance.levelExists(GameManager.getWorldById(_currentIdWorld), _idLevelNext))
        {
            FormManager.instance.showWorlds();
        }
        else
        {
            GameManager.instance.loadLevel(GameManager.getWorldById(_currentIdWorld), _idLevelNext);
            hide();
        }
    }
    public void OnClickRepeatLevel()
    {
        hide();
        GameManager.instance.Stop();
    }

    public void OnClickLevels()
    {
        GameManager.instance.clear();
        hide();
    }

    public void OnClickShare()
    {
        StartCoroutine(share());
    }

    public void OnClickRateShare()
    {
        // One button either rates or shares, depending on the state ButtonRateShare got in show.
        // Rating reads the level that is loaded now, not the ids stored by showForm.
        if (btnRateShare.isRating)
        {
            if (GameManager.instance.getLevel())
            {
                int idLevel = GameManager.instance.getLevel().ID;
                int idWorld = (int)GameManager.instance.getLevel().world;
                StartCoroutine(rate(idWorld, idLevel));
            }
        }
        else
        {
            StartCoroutine(share());
        }

    }

    IEnumerator share()
    {
        // Shares after half a second, then logs the share with the ids that showForm stored.
        yield return new WaitForSeconds(.5f);
        Communs.ShareUtils.share("Gravitysics", APP.instance.getLinkStore());

        Analytics.share(_currentIdWorld, _currentIdLevel);
    }

    IEnumerator rate(int world, int level)
    {
        yield return new WaitForSeconds(.2f);
        APP.rate(world, level);
    }



    string getKeyCongrats()
    {
        // The int overload of Random.Range leaves out the upper bound, so with five keys the index
        // runs from 0 to 4.
        int random = Random.Range(0, congrats_keys.Length);
        return congrats_keys[random];
    }
}
