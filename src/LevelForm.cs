/*
 * Shows the levels of one world as numbered buttons split into pages of fifteen, lets the player
 * step through the pages, and opens a chosen level. Each call to show rebuilds the pages from the
 * world's level count, opens the page that holds the next level to play, and then sets each
 * button's lock state from premium status and saved progress. Paging wraps around at both ends.
 * The next level is taken from the last completed level's id plus one, or level 1 when nothing is
 * saved.
 */
using System;
using System.Collections.Generic;
using static Persistence;
using Translator;
using UnityEngine;
using UnityEngine.UI;


public class LevelForm : MonoBehaviour
{
    public Text txtTitle;
    public LevelCreator levelCreator;
    private List<ButtonLevelUI> levelsButtonUI = new List<ButtonLevelUI>();
    private int levelsPerPage = 15;

    public Button btnNext;
    public Button btnPrior;
    public PageUI pref_pageModel;
    public RectTransform container_pages;
    List<PageUI> pages;
    /// <summary>
    /// Zero-based index of the visible page; page display text shows it plus one.
    /// </summary>
    private int _currentIndex;
    public Text txtPagesDisplay;
    private GameManager.Worlds _currentWorld;


    public void Awake()
    {
        pages = new List<PageUI>();
    }

    private void buildPages()
    {
        levelsButtonUI.Clear();
        pages.Clear();


        //DESTROY OLD PAGES
        foreach (Transform item in container_pages)
        {
            // Unity destroys these at the end of the frame, so the old pages linger briefly, but
            // they have already been dropped from the pages list.
            Destroy(item.gameObject);
        }

        int totalLevels = GameManager.instance.getLevelsTotalCountWorld(_currentWorld);

        //CALCULATE PAGES COUNT
        int totalPages = totalLevels / levelsPerPage;
        // Rounds up so a partial last page gets its own page: with 31 levels, 31 / 15 = 2 and 2 *
        // 15 = 30 < 31, so there are 3 pages.
        totalPages = totalPages * levelsPerPage < totalLevels ? totalPages + 1 : totalPages;

        //CREATE PAGES NO ACTIVE
        for (int i = 0; i < totalPages; i++)
        {
            PageUI refPage = Instantiate(pref_pageModel, Vector2.zero, Quaternion.identity);
            // Passing false keeps the prefab's local layout instead of its world position.
            refPage.transform.SetParent(container_pages, false);
            pages.Add(refPage);
            refPage.gameObject.SetActive(false);

        }

        int totalLevelsPlus = 0;
        for (int j = 0; j < totalPages; j++)
        {
            if (totalLevelsPlus >= totalLevels) break;

            PageUI refPage = pages[j];
            int levelsInPage = levelsPerPage;

            // Only the last page can be short: with 31 levels, page 2 gets 31 - 30 = 1 level.
            if (totalLevelsPlus + levelsInPage > totalLevels)
                levelsInPage = totalLevels - totalLevelsPlus;

            totalLevelsPlus += levelsInPage;

            // Level ids are 1-based and continuous across pages, so page index 2 starts at level
            // 31.
            int firstLevel = (j * levelsPerPage) + 1;

            int[] ids = new int[levelsInPage];
            for (int l = 0; l < levelsInPage; l++)
            {
                ids[l] = firstLevel + l;
            }

            refPage.build(_currentWorld, ids);
            levelsButtonUI.AddRange(refPage.getButtonsLevelUi());
        }


    }


    public void show(GameManager.Worlds world)
    {
        _currentWorld = world;

        gameObject.SetActive(true);

        string nameWorld = GameManager.instance.getIdTitleWorld(world);
        // The title is cleared when the world has no title id.
        txtTitle.text = nameWorld != null ? Translator.Translator.instance().translate(nameWorld, true) : null;

        // Pages must exist before picking the current page, which reads pages.Count, and before
        // refreshing, which walks the buttons collected here.
        buildPages();
        setPageCurrentLevel();
        refreshPages();

    }

    public void OnClickBack()
    {
        FormManager.instance.showWorlds();

    }

    public void OnClickLevel(GameManager.Worlds world, int idLevel)
    {
        GameManager.instance.loadLevel(world, idLevel);
        hide();
    }

    public void hide()
    {
        gameObject.SetActive(false);
    }

    public void OnClickNext()
    {

        // Wraps from the last page back to the first.
        if (_currentIndex < pages.Count - 1)
        {
            _currentIndex++;
        }
        else
        {
            _currentIndex = 0;
        }

        setPage(_currentIndex);

    }

    public void OnClickPrior()
    {

        // Wraps from the first page to the last.
        if (_currentIndex > 0)
        {
            _currentIndex--;
        }
        else
        {
            _currentIndex = pages.Count - 1;
        }

        setPage(_currentIndex);

    }

    public void OnClickCreateLevel()
    {
        levelCreator.gameObject.SetActive(true);
        hide();
    }

    private void setPage(int index)
    {

        _currentIndex = index;
        OnChangePage(_currentIndex);

    }

    private void OnChangePage(int indexTo)
    {
        enablePage(indexTo);

        txtPagesDisplay.text = (indexTo + 1) + "/" + pages.Count;
    }

    private void enablePage(int indexTo)
    {

        for (int i = 0; i < pages.Count; i++)
        {
            PageUI page = pages[i];
            if (i == indexTo)
                page.gameObject.SetActive(true);
            else
                page.gameObject.SetActive(false);
        }

    }


    public void refreshPages()
    {
        foreach (ButtonLevelUI item in levelsButtonUI)
        {
            if (Persistence.isPremium())
                item.UnLock();
            else
                item.Lock();
        }

        // The first level, in a world that has any, is always playable, even without premium or
        // saved progress.
        if (levelsButtonUI.Count > 0)
            levelsButtonUI[0].UnLock();

        // Everything stays locked except the first level when no progress is saved for this world,
        // unless premium unlocked it above.
        Levels w = Persistence.loadWorld((int) _currentWorld);

        if (w == null)
        {
            return;
        }

        //ORDENA A LISTA
        w.getList().Sort((a, b) => { return a.id < b.id ? -1 : a.id > b.id ? 1 : 0; });


        foreach (Persistence.Level level in w.getList())
        {
            ButtonLevelUI btn = levelsButtonUI.Find(l => l.getIdLevel() == level.id);
            if (btn)
            {
                btn.load(level);
            }
            else
            {
                // A saved level with no matching button is logged and skipped.
                Debug.LogError("nao encontrou o botao do level " + level.id);
            }
        }

        //UNLOCK NEXT
        //if done last level
        //if not premium

        if (!Persistence.isPremium())
        {
            // Without premium, only the level right after the last completed one is opened beyond
            // the saved state; after the last level no button matches and nothing changes.
            Persistence.Level last = w.getLastLevelCompleted();
            if (last != null)
            {
                int indexNextLevel = last.id + 1;
                ButtonLevelUI btnNext = levelsButtonUI.Find(l => l.getIdLevel() == indexNextLevel);
                if (btnNext)
                {
                    btnNext.UnLock();
                }
            }
        }



    }

    private void setPageCurrentLevel()
    {
        int nextLevel = getNextLevel();
        int index = getPageIndex(nextLevel);
        setPage(index);
    }

    private int getNextLevel()
    {
        Persistence.Level last = Persistence.getLastLevelCompletedInWorld((int) _currentWorld);
        if (last != null)
        {
            // Completing level 7 makes level 8 the next one.
            return last.id + 1;
        }

        return 1;
    }

    private int getPageIndex(int level)
    {
        int index = level / levelsPerPage;
        // Ceiling division then minus one gives a zero-based page: level 15 gives 1, then 0; level
        // 16 gives 1 + 1 = 2, then 1.
        index = level % levelsPerPage > 0 ? index + 1 : index;
        index--;

        // When the next level is past the last one, as after finishing every level, the last page
        // is shown.
        if (index > pages.Count - 1)
        {
            index = pages.Count - 1;
        }

        return index;
    }

    public void OnClickPremium()
    {
        FormManager.instance.getDialogPremium().show();
    }
}
