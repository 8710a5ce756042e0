/*
 * Drives the in-editor level builder against the first SandBox found in the scene. loadLevel
 * instantiates an existing level into the sandbox and turns its stored solution pieces back into
 * editable puzzles. createLevel starts instead from the empty level prefab in Resources. Both end
 * in loadLevelToLevelCreator, which switches the level to editing mode, grants a large stock of
 * every piece type and hands the level to the GameManager. save runs the reverse path: it clones
 * the sandbox level, counts the placed pieces per type into the clone's inventory and stores
 * copies of them as its solution.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class LevelCreator : MonoBehaviour
{
    public int ID;
    public GameManager.Worlds world;
    public bool isTutorial;

    [Header("Load Scene")] public Level levelCarregar;

    [Header("Scene")] public SceneElement prefabSceneElement;

    private Level _prefab_empty_level;
    private SandBox _sandbox;
    private GameManager _gameManager;
    /// <summary>
    /// Set in Awake, so the last LevelCreator to wake is the one returned.
    /// </summary>
    private static LevelCreator _instance;

    public void OnValidate()
    {
    }

    public void Awake()
    {
        _instance = this;
    }

    public Level getPrefabLevelEmpty()
    {
        if (!_prefab_empty_level)
        {
            // Loaded once from Resources and cached; the asset must be a GameObject with a Level
            // component or this line throws.
            _prefab_empty_level = ((GameObject) Resources.Load("LevelEmpty/level_empty")).GetComponent<Level>();
        }

        return _prefab_empty_level;
    }

    public GameManager getGameManager()
    {
        if (!_gameManager) _gameManager = FindObjectOfType<GameManager>();
        return _gameManager;
    }

    public Level getLevel()
    {
        return getSandBox().getLevel();
    }


    public void loadLevel()
    {
        //prepara a cena:
        getSandBox().deleteAllPuzzles();
        getSandBox().createLevel(levelCarregar.gameObject);

        // seta o level que esta na cena:
        ID = getSandBox().getLevel().ID;
        // The creator's fields take the loaded level's values, so a later save keeps its ID and
        // tutorial flag.
        world = getSandBox().getLevel().world;
        isTutorial = getSandBox().getLevel().isTutorial;

        // chama funcoes excenciais do level
        getSandBox().getLevel().configure();

        //Cria as pedras padroes do level
        createPuzzleFromPuzzlesSolution(getSandBox().getLevel().getPuzzlesSolution());

        // Runs after the solution pieces are rebuilt, because it replaces the level's inventory
        // with the editing stock.
        loadLevelToLevelCreator(getSandBox().getLevel());
    }

    public void createLevel()
    {
        //prepara a cena:
        getSandBox().deleteAllPuzzles();
        getSandBox().createLevel(getPrefabLevelEmpty().gameObject);

        // seta o level que esta na cena:
        getLevel().ID = ID;
        getLevel().world = world;
        getLevel().name = "level_" + ID;
        // The tutorial flag is forced off here, whatever the creator's own field holds.
        getLevel().isTutorial = false;

        loadLevelToLevelCreator(getLevel());
    }

    public void loadLevelToLevelCreator(Level level)
    {
        level.setIsEditingMode(true);
        var puzzles = new List<Level.PuzzleLevel>();

        foreach (Puzzle.TYPE pz in Enum.GetValues(typeof(Puzzle.TYPE)))
        {
            // Every enum value gets 100 for both count and avaliable, so editing is not limited by
            // a real inventory.
            Level.PuzzleLevel puzzle = new Level.PuzzleLevel
            {
                count = 100,
                avaliable = 100,
                type = pz
            };

            puzzles.Add(puzzle);
        }

        getLevel().puzzles = puzzles.ToArray();

        getGameManager().loadLevel(getLevel());

        //para voltar para gravidade:
        getGameManager().Stop();
    }

    public void deleteLevel()
    {
        getSandBox().deleteLevel();
    }

    ///
    /// Salva o level atual da cena,
    /// o oposto deste método é: createLevel(Level level)
    ///
    public Level save()
    {
        //limpa a selecao para nao haver sobreposição entre os items:
        GameManager.instance.editorGame.select(null);

        //disabilita a bola para ela nao ser salva na intancia
        getSandBox().getLevel().detachBall();

        //faz o build do level:
        var level = Instantiate(getSandBox().getLevel().gameObject, Vector2.zero, Quaternion.identity).GetComponent<Level>();
        level.name = "level_" + ID;
        level.ID = ID;
        level.isTutorial = isTutorial;

        //pega as pecas restantes:
        var listPuzzles = getSandBox().getListPuzzles();

        //converte para definir a quantidade de cada pedra por fase:
        var puzzles = convertPuzzlesToPuzzlesLevel(listPuzzles);
        level.puzzles = puzzles;

        //converte em pedaco de solução
        List<PuzzleSolution> puzzlesSolution = new List<PuzzleSolution>();
        foreach (var puzzle in listPuzzles)
        {
            puzzlesSolution.Add(PuzzleSolution.createInstance().build(puzzle));
        }

        //seta as pecas de solucao
        level.setPuzzlesSolution(puzzlesSolution);

        // Reattaches the ball on the sandbox level, not on the returned clone.
        getSandBox().getLevel().atachBall();


        return level;
    }

    private Level.PuzzleLevel[] convertPuzzlesToPuzzlesLevel(List<Puzzle> puzzles)
    {
        var list = new List<Level.PuzzleLevel>();

        foreach (var puzzle in puzzles)
        {
            // Two pieces of one type and one of another give two entries with counts 2 and 1, in
            // the order each type first appears.
            var index = list.FindIndex(f => f.type == puzzle.type);

            //identifica se já existe um item e soma caso tenha:
            if (index < 0)
            {
                var item = new Level.PuzzleLevel();
                item.type = puzzle.type;
                item.count = 1;

                list.Add(item);
            }
            else
            {
                var item = list[index];
                item.type = puzzle.type;
                item.count++;
                list[index] = item;
            }
        }

        return list.ToArray();
    }

    private void createPuzzleFromPuzzlesSolution(PuzzleSolution[] puzzlesSolution)
    {
        foreach (var psz in puzzlesSolution)
        {
            var puzzle = getSandBox().createPuzzle(psz.type);
            // The local transform is copied before Init, so Init sees the piece already in place.
            puzzle.transform.localRotation = psz.transform.localRotation;
            puzzle.transform.localScale = psz.transform.localScale;
            puzzle.transform.localPosition = psz.transform.localPosition;
            puzzle.Init();
        }
    }

    public SandBox getSandBox()
    {
        if (!_sandbox) _sandbox = FindObjectOfType<SandBox>();
        return _sandbox;
    }

    public void clear()
    {
        getSandBox().deleteLevel();
        getSandBox().deleteAllPuzzles();


        // world is kept; only ID, the tutorial flag and the level to load are reset.
        ID = 0;
        isTutorial = false;
        levelCarregar = null;
    }

    public void addObjectToScene(GameObject pref)
    {
        var go = Instantiate(pref, Vector2.zero, Quaternion.identity);
        // Passing false keeps the local position, so the object lands at the Elements origin.
        go.transform.SetParent(getLevel().getElements(), false);
    }

    public void createBlockScene(Sprite sprite)
    {
        var go = Instantiate(prefabSceneElement.gameObject, Vector2.zero, Quaternion.identity);
        go.transform.SetParent(getLevel().getElements(), false);
        // Without a sprite the prefab's own sprite is kept.
        if (sprite)
        {
            go.GetComponent<SpriteRenderer>().sprite = sprite;
        }
    }

    public static LevelCreator getInstance()
    {
        return _instance;
    }

    public static bool isActive()
    {
        // Unity's == also treats a destroyed instance as null, so a destroyed creator reports
        // inactive.
        if (_instance == null)
            return false;

        return _instance.gameObject.activeInHierarchy;
    }
}
