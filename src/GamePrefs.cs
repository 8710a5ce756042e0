/*
 * Keeps two flags in PlayerPrefs recording whether the solution message and the hint solution have
 * been shown. They are written as 1, and nothing here clears them.
 */
using UnityEngine;

public class GamePrefs
{
    private static string key_showed_msg_solution = "msg_solution";
    private static string key_showd_hint_solution = "hint_solution";

    public static void saveShowedMessageSolution()
    {
        PlayerPrefs.SetInt(key_showed_msg_solution, 1);
    }
    public static bool getShowedMessageSolution()
    {
        // GetInt gives 0 for a key never saved, so this reads false until the save method runs.
        return PlayerPrefs.GetInt(key_showed_msg_solution) == 1;
    }

    public static void saveShowedHintSolution()
    {
        PlayerPrefs.SetInt(key_showd_hint_solution, 1);
    }
    public static bool getShowedHintSolution()
    {
        return PlayerPrefs.GetInt(key_showd_hint_solution) == 1;
    }
}
