// Stand-in for the analytics service: each call prints the event it would send.
using System;

namespace GameAnalyticsSDK
{
    public enum GAProgressionStatus
    {
        Start,
        Complete
    }

    public static class GameAnalytics
    {
        public static void Initialize()
        {
            Console.WriteLine("Analytics: initialized");
        }

        public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01)
        {
            Console.WriteLine("Analytics: " + progressionStatus + " " + progression01);
        }
    }
}
