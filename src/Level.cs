/*
 * Holds one playable level's piece inventory, its hidden solution pieces and its links to the ball
 * guide, stars and flag. On Awake it sets each inventory entry's available amount from its count
 * and hides the solution. configure then applies the optional LevelSettings sky color and gravity,
 * spawns the ball under the "Esencials" child and records gravity so Reset can restore it. Play,
 * Stop and Reset pass through to the ball guide. The add and minus inventory methods keep each
 * entry's available amount between zero and its count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using utils;

public class Level : MonoBehaviour
{
    /// <summary>
    /// One inventory entry: how many pieces of a type the level grants. avaliable is not
    /// serialized, so init rebuilds it from count at Awake.
    /// </summary>
    [Serializable]
    public struct PuzzleLevel
    {
        public Puzzle.TYPE type;
        public int count;

        [NonSerialized] public int avaliable;
    }

    public int ID;
    public bool isTutorial;

    public GameManager.Worlds world;
    public PuzzleLevel[] puzzles;

    public StarsLevel starsLevel;
    public Flag flagLevel;
    public Transform solution;

    public BallGuide ballGuide;

    private bool _isEditingMode;
    private LevelSettings _levelSettings;

    private Vector2 _gravityOriginal;
    private Transform _elements;
    private Transform _esencials;

    void Awake()
    {
        // init must run before hideSolution, and both need flagLevel and solution assigned or
        // Awake throws.
        init();
        hideSolution();
    }

    void Start()
    {
        // The missing-reference checks are only logged off mobile.
        if (!Application.isMobilePlatform)
        {
            diagnostic();
        }
    }

    public void configure()
    {
        var settings = getLevelSettings();

        if (settings)
        {
            Camera.main.backgroundColor = settings.skyColor;
            Physics2D.gravity = settings.gravity;
        }

        createBall();
        // Gravity is read after the settings are applied, so Reset returns to the level's own
        // gravity and not the value held before configure.
        _gravityOriginal = Physics2D.gravity;
    }

    public void Reset()
    {
        Physics2D.gravity = _gravityOriginal;
        ballGuide.reset();
    }

    public void Play()
    {
        ballGuide.play();
    }

    public void Stop()
    {
        starsLevel.init();
        ballGuide.stop();
    }


    private void diagnostic()
    {
        string error = "level: " + gameObject.name + "!!! \n";
        var showError = false;

        // Each missing setting adds a line to one message, so all problems are logged together in
        // a single error.
        if (ID <= 0)
        {
            error += "Definir ID!!! \n";
            showError = true;
        }

        if (!ballGuide)
        {
            error += "Não existe ballguide \n";
            showError = true;
        }

        if (!starsLevel)
        {
            error += "Definir StarsLevel \n";
            showError = true;
        }

        if (!flagLevel)
        {
            error += "Definir Flag Level \n";
            showError = true;
        }

        if (showError) Debug.LogError(error);
    }

    private void init()
    {
        // inicializa as pedras do inventario
        for (int i = 0; i < puzzles.Length; i++)
        {
            // PuzzleLevel is a struct, so the element is copied, changed and written back; without
            // the write-back the array keeps the old value.
            var p = puzzles[i];
            p.avaliable = p.count;
            puzzles[i] = p;
        }

        // Atualiza a flag com a ID da fase:
        flagLevel.setLevelDisplay(ID);
    }

    public PuzzleLevel addInventary(Puzzle.TYPE type)
    {
        // type must exist in puzzles; otherwise FindIndex returns -1 and the array access throws.
        var index = findIndexPuzzleLevel(type);
        PuzzleLevel puzzle = puzzles[index];

        // avaliable never exceeds count: with count 3 and avaliable 3 the call leaves it at 3 and
        // still returns the entry.
        if (puzzle.count > puzzle.avaliable)
        {
            puzzle.avaliable++;
        }

        puzzles[index] = puzzle;
        return puzzle;
    }

    public PuzzleLevel minusInventary(Puzzle.TYPE type)
    {
        var index = findIndexPuzzleLevel(type);
        PuzzleLevel puzzle = puzzles[index];

        // Floor at zero: at avaliable 0 the entry comes back unchanged, so callers read avaliable
        // on the returned copy to see the result.
        if (puzzle.avaliable > 0)
        {
            puzzle.avaliable--;
        }

        puzzles[index] = puzzle;
        return puzzle;
    }

    private int findIndexPuzzleLevel(Puzzle.TYPE type)
    {
        return Array.FindIndex(puzzles, p => p.type == type);
    }

    public void setPuzzlesSolution(List<PuzzleSolution> listPuzzles)
    {
        //limpa a lista
        Utils.deleteChildren(getTransformSolution());

        //adiciona as novas peças
        foreach (var p in listPuzzles)
        {
            // SetParent keeps the world position, so each piece stays where it was placed as it
            // moves under the solution transform.
            p.transform.SetParent(getTransformSolution());
        }
    }


    public PuzzleSolution[] getPuzzlesSolution()
    {
        return getTransformSolution().GetComponentsInChildren<PuzzleSolution>();
    }

    public Transform getTransformSolution()
    {
        return solution;
    }

    public void showSolution()
    {
        getTransformSolution().gameObject.SetActive(true);
    }

    public void hideSolution()
    {
        getTransformSolution().gameObject.SetActive(false);
    }

    public bool isShowingSolution()
    {
        // activeInHierarchy is also false when the level object itself is inactive, even if the
        // solution is active.
        return getTransformSolution().gameObject.activeInHierarchy;
    }

    public Ball createBall()
    {
        return ballGuide.createBall(getEsencials());
    }

    public Transform getElements()
    {
        // While the child is missing, Find is retried on every call and null is returned.
        if (!_elements) _elements = transform.Find("Elements");
        return _elements;
    }

    public Transform getEsencials()
    {
        if (!_esencials) _esencials = transform.Find("Esencials");
        return _esencials;
    }

    public void setIsEditingMode(bool editing)
    {
        _isEditingMode = editing;
    }

    public bool isEditingMode()
    {
        return _isEditingMode;
    }

    public void atachBall()
    {
        ballGuide.atachBall();
    }

    public void detachBall()
    {
        ballGuide.detachBall();
    }

    public LevelSettings getLevelSettings()
    {
        if (!_levelSettings) _levelSettings = GetComponent<LevelSettings>();
        return _levelSettings;
    }

    public string getReferencePath()
    {
        // Gives the world's enum name, a slash and getName; for ID 5 the part after the slash is
        // "level_5".
        return world + "/" + getName();
    }

    public string getName()
    {
        return "level_" + ID;
    }
}
