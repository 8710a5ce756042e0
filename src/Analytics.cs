/*
 * Builds event ids from world and level numbers and forwards them to GameAnalytics through static
 * calls. init starts the SDK, and the event methods never call it themselves. Design events share
 * one colon-separated path from getPath, so world 2, level 5 becomes world_2:level_5.
 */
using GameAnalyticsSDK;

/// <summary>
/// The game's events, sent through GameAnalytics: progression events for a level's start and
/// completion, design events for the rest.
/// </summary>
public class Analytics
{
    public static void init()
    {
        GameAnalytics.Initialize();
    }

    public static void level_start(int world, int level)
    {
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start, "world_" + world, "level_" + level, 0);
    }

    public static void levelCompleted(int world, int level, int stars)
    {
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, "world_" + world, "level_" + level, stars);
    }

    public static void levelSkiped(int world, int level, int seconds)
    {
        // The skip time in seconds is the event's value, e.g. skip:world_1:level_3 with value 12.
        GameAnalytics.NewDesignEvent("skip:" + getPath(world, level), seconds);
    }

    public static void callSolution(int world, int level, float seconds, int attempts)
    {
        // The attempt count is part of the event id, so each count is a separate event, e.g.
        // solution:world_1:level_3:attempts_4, and the seconds are its value.
        GameAnalytics.NewDesignEvent("solution:" + getPath(world, level) + ":attempts_" + attempts, seconds);
    }

    public static void share()
    {
        GameAnalytics.NewDesignEvent("share:menu", 1);
    }

    public static void share(int world, int level)
    {
        GameAnalytics.NewDesignEvent("share:" + getPath(world, level), 1);
    }

    public static void showStore()
    {
        GameAnalytics.NewDesignEvent("store:show", 1);
    }

    public static void rate(int world, int level)
    {
        GameAnalytics.NewDesignEvent("rate:" + getPath(world, level), 1);
    }

    private static string getPath(int world, int level)
    {
        return "world_" + world + ":level_" + level;
    }
}
