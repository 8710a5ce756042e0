/*
 * Stores player progress in PlayerPrefs as JSON: a list of level records for each world, the last
 * level played, and the rated and premium flags. saveLevel merges a new result into the world's
 * stored list, keeping the higher star count. It then writes the list back, refreshes the
 * in-memory cache and records the level as last played. loadWorld reads through that cache, while
 * loadLevel always reads PlayerPrefs. The static constructor runs once before first use: it copies
 * an older integer last-level key into the newer JSON record and reads the premium flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Persistence
{
    private const string key_levels = "levels";

    private const string key_last_level_OLD = "last_level";
    private const string key_last_level_played = "key_last_level_played";

    private const string key_alredy_rated = "alredy_rated";
    private const string key_premium = "premium";

    [Serializable]
    public class Level
    {
        public int id;
        public int idWorld;
        /// <summary>
        /// Star count for the level, summed by starsCount and kept at its best value by saveLevel.
        /// </summary>
        public int strs;
        public bool ok;
        public bool lkd;
    }

    [Serializable]
    public class Levels
    {
        public List<Level> list = new List<Level>();

        public override string ToString()
        {
            return JsonUtility.ToJson(this);
        }

        public Level findLevel(int idLevel, int idWorld)
        {
            // Matches on both id and world, so the same id in different worlds gives distinct
            // records.
            return list.Find(delegate(Level l) { return l.id == idLevel && l.idWorld == idWorld; });
        }

        public void putLevel(Level level)
        {
            // Replace-or-append keyed by id and world, so putLevel adds no duplicate; add below
            // appends without that check.
            int levelCompleteIndex = list.FindIndex(delegate(Level l)
            {
                return l.id == level.id && l.idWorld == level.idWorld;
            });

            if (levelCompleteIndex < 0)
            {
                list.Add(level);
            }
            else
            {
                list[levelCompleteIndex] = level;
            }
        }

        public void add(Level level)
        {
            list.Add(level);
        }

        public List<Level> getList()
        {
            return list;
        }

        public int starsCount()
        {
            var stars = 0;

            foreach (var l in list)
            {
                stars += l.strs;
            }

            return stars;
        }

        public Level getLastLevelCompleted()
        {
            // Sorts the shared list in place by ascending id and returns the record with the
            // highest id: ids 3, 1, 2 become 1, 2, 3 and id 3 is returned. An empty list throws.
            getList().Sort((a, b) => a.id <= b.id ? a.id >= b.id ? 0 : -1 : 1);
            return getList()[getList().Count - 1];
        }
    }

    public class DataBase
    {
        public static string getPathWorld(int idWorld)
        {
            //O path la nao iniciado pelo valor 1 e sim 0
            //para manter a compatibilidade com versoes
            //de save passadas
            if (idWorld == 0) return key_levels;
            // World 2 is stored under "levels_2", while world 0 keeps the bare "levels" key.
            return "levels_" + idWorld;
        }

        public static Levels loadWorld(int idWorld)
        {
            // A missing key returns the null default, and both null and empty strings give null.
            var json = PlayerPrefs.GetString(getPathWorld(idWorld), null);
            if (!String.IsNullOrEmpty(json))
            {
                return JsonUtility.FromJson<Levels>(json);
            }

            return null;
        }

        public static void saveWorld(int idWorld, Levels world)
        {
            if (world != null)
            {
                var jsonSave = world.ToString();
                PlayerPrefs.SetString(getPathWorld(idWorld), jsonSave);
            }
        }

        public static void saveLastLevelPlayed(Level level)
        {
            var json = JsonUtility.ToJson(level);
            PlayerPrefs.SetString(key_last_level_played, json);
        }

        public static Level getLastLevelPlayed()
        {
            var json = PlayerPrefs.GetString(key_last_level_played, null);

            if (json != null)
            {
                return JsonUtility.FromJson<Level>(json);
            }

            return null;
        }

        public static void saveRated()
        {
            PlayerPrefs.SetInt(key_alredy_rated, 1);
        }

        public static bool getAlreadyRated()
        {
            return PlayerPrefs.GetInt(key_alredy_rated, 0) == 1;
        }

        public static bool isPremium()
        {
            return PlayerPrefs.GetInt(key_premium, 0) == 1;
        }

        public static void setUserPremium()
        {
            PlayerPrefs.SetInt(key_premium, 1);
        }
    }

    static Dictionary<int, Levels> _dataCache = new Dictionary<int, Levels>();
    static bool _isPremium = false;

    static Persistence()
    {
        //migra o save antigo para o novo:
        var idLastLevel = PlayerPrefs.GetInt(key_last_level_OLD, 0);

        // Migrates only when the old key holds a positive id and no new record exists, so a newer
        // record is never overwritten; the migrated record goes to world 0.
        if (idLastLevel > 0 && DataBase.getLastLevelPlayed() == null)
        {
            DataBase.saveLastLevelPlayed(new Level
            {
                id = idLastLevel,
                idWorld = 0,
                lkd = false,
                strs = 0
            });
        }

        // Premium is read once here; setPremium later updates both this field and PlayerPrefs.
        _isPremium = DataBase.isPremium();
    }

    public static void saveLevel(Level level)
    {
        var levels = DataBase.loadWorld(level.idWorld);

        if (levels == null)
        {
            levels = new Levels();
            levels.putLevel(level);
        }
        else
        {
            //recupera o level do world atual
            var lvl = levels.findLevel(level.id, level.idWorld);

            //verifica se o level foi completado com mais estrelas,
            if (lvl != null && lvl.strs > level.strs)
            {
                //atualiza o level com o melhor score de estrelas
                level.strs = lvl.strs;
            }

            levels.putLevel(level);
        }

        DataBase.saveWorld(level.idWorld, levels);

        // The cache entry is replaced with the list just written, so loadWorld sees this result
        // without reading PlayerPrefs again.
        _dataCache[level.idWorld] = levels;

        DataBase.saveLastLevelPlayed(level);
    }

    public static Levels loadWorld(int idWorld)
    {
        // Only worlds that are found get cached, so a missing world is looked up in PlayerPrefs
        // again on every call.
        if (_dataCache.ContainsKey(idWorld))
            return _dataCache[idWorld];

        var levels = DataBase.loadWorld(idWorld);
        if (levels != null)
        {
            _dataCache.Add(idWorld, levels);
            return levels;
        }

        return null;
    }

    public static Level loadLevel(int idWorld, int idLevel)
    {
        // Reads PlayerPrefs directly and skips the cache, so the record is a separate object from
        // those in loadWorld's list.
        var world = DataBase.loadWorld(idWorld);
        if (world != null)
        {
            return world.findLevel(idLevel, idWorld);
        }

        return null;
    }

    public static bool playerHasCompletedALevel()
    {
        // saveLevel always writes the last-played record, so this is true once any level has been
        // saved or migrated.
        return DataBase.getLastLevelPlayed() != null;
    }

    public static Level getLastLevelCompletedInWorld(int idWorld)
    {
        var world = loadWorld(idWorld);

        if (world != null)
        {
            // The result comes from the cached list, which getLastLevelCompleted reorders in
            // place.
            return world.getLastLevelCompleted();
        }

        return null;
    }

    public static bool isPremium()
    {
        return _isPremium;
    }

    public static void setPremium()
    {
        _isPremium = true;
        DataBase.setUserPremium();
    }

    public static void saveRated()
    {
        DataBase.saveRated();
    }

    public static bool getRated()
    {
        return DataBase.getAlreadyRated();
    }
}
