/*
 * Scene-wide holder for the current level and the pieces the player places. Awake publishes a
 * static instance and loads every Puzzle prefab from Resources. createPuzzle spawns a piece by
 * type under puzzlesTransform. Play, Stop and Init reach each Puzzle found under that parent at
 * the moment of the call. Levels are created under the level transform after its old children are
 * deleted.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SandBox : MonoBehaviour
{
    public Transform puzzlesTransform;
    public Transform level;
    private List<Puzzle> prefab_puzzles;

    private Level _level;
    public static SandBox instance;
    private int sort_counter;


     void Awake()
    {
        instance = this;
        loadPrefabsPuzzles();
    }

    void Start()
    {
        Init();
    }


    void configureBounds(Vector2 worldScreen)
    {
    }

    private void loadPrefabsPuzzles()
    {
        Object[] objs = Resources.LoadAll("Puzzles/");
        prefab_puzzles = new List<Puzzle>();
        foreach (Object o in objs)
        {
            // Expects each resource under Puzzles/ to be a GameObject. One without a Puzzle
            // component adds a null entry.
            prefab_puzzles.Add(((GameObject)o).GetComponent<Puzzle>());
        }
    }

    public static Vector2 calculateScreenToSizeWorld(Camera camera, Vector2 screen)
    {
        // Orthographic size is half the visible height, and the width follows the screen's aspect.
        // Example: size 5 on a 1920x1080 screen gives height 10 and width 10/1080*1920 ≈ 17.78.
        float worldHeight = camera.orthographicSize * 2;
        return new Vector2(worldHeight / screen.y * screen.x, worldHeight);
    }

    public Level createLevel(GameObject prefab_level)
    {
        // Clears the previous level first, so only one level sits under the level transform.
        deleteLevel();
        GameObject levelCreated = GameObject.Instantiate(prefab_level, Vector2.zero, Quaternion.identity);
        levelCreated.transform.SetParent(this.level);

        //
        //	PEGA A REFERENCE DA FASE
        //
        _level = levelCreated.GetComponent<Level>();

        return _level;
    }

    public void deleteLevel()
    {
        utils.Utils.deleteChildren(level.transform);
    }

    public Level getLevel()
    {
        return _level;
    }

    //
    //	FUNCTIONS
    //

    public void Play()
    {
        foreach (Puzzle puzzle in getListPuzzles())
        {
            puzzle.Play();
        }
    }

    void Init()
    {
        foreach (Puzzle puzzle in getListPuzzles())
        {
            puzzle.Init();
        }
    }

    public void Stop()
    {
        foreach (Puzzle puzzle in getListPuzzles())
        {
            puzzle.Stop();
        }
    }

    public List<Puzzle> getListPuzzles()
    {
        // Built anew on each call, so pieces that were just created or destroyed are counted
        // correctly. Inactive pieces are skipped because includeInactive is not passed.
        Puzzle[] puzzles = puzzlesTransform.GetComponentsInChildren<Puzzle>();
        List<Puzzle> list = new List<Puzzle>();
        list.AddRange(puzzles);
        return list;
    }

    public GravityChanger[] getGravityChangers()
    {
        // Unlike getListPuzzles, this also returns inactive objects.
        return puzzlesTransform.GetComponentsInChildren<GravityChanger>(true);
    }

    public Puzzle createPuzzle(Puzzle.TYPE type)
    {
        // Needs a loaded prefab whose type matches the one asked for.
        GameObject puzzle = GameObject.Instantiate(prefab_puzzles.Find(x => x.type == type).gameObject, Vector2.zero, Quaternion.identity);

        puzzle.GetComponent<Puzzle>().Init();
        SpriteRenderer[] sprites = puzzle.GetComponentsInChildren<SpriteRenderer>(true);
        foreach (SpriteRenderer spriteRenderer in sprites)
        {
            // Each new piece is drawn one sorting step above the one before. For example, the
            // third spawn adds 2 to every child renderer. The counter is never reset here.
            spriteRenderer.sortingOrder += sort_counter;
        }
        sort_counter++;
        puzzle.transform.SetParent(puzzlesTransform);
        return puzzle.GetComponent<Puzzle>();
    }

    public void deletePuzzle(Puzzle puzzle)
    {
        Destroy(puzzle.gameObject);
    }

    public void deleteAllPuzzles()
    {
        foreach (Puzzle puzzle in getListPuzzles())
        {
            puzzle.disconnectEditor();
            puzzle.OnSelected(false);
            // Unhooks the editor and clears the outline before destroying at once, so the list and
            // the child count are empty when this returns.
            DestroyImmediate(puzzle.gameObject);
        }
    }

    public void detachBall()
    {
    }
    public void atachBall()
    {
    }

    public int getPuzzlesCountInScene()
    {
        if (!puzzlesTransform)
        {
            return 0;
        }
        return puzzlesTransform.childCount;
    }
}
