// Stand-in for the GameAnalytics SDK: prints each event instead of sending it.
using System;

namespace GameAnalyticsSDK
{
    public class GameAnalytics
    {
        /// <summary>
        /// Empty in this stub, whereas the real SDK initializes itself from its settings.
        /// </summary>
        public static void Initialize()
        {
        }

        public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01, string progression02, int score)
        {
            Console.WriteLine("[analytics] " + progressionStatus + ":" + progression01 + ":" + progression02 + " score " + score);
        }

        public static void NewDesignEvent(string eventName, float eventValue)
        {
            Console.WriteLine("[analytics] " + eventName + " " + eventValue);
        }
    }
}
