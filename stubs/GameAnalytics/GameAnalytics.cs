// Stand-in for the GameAnalytics SDK: events are printed and kept in GameAnalytics.Events
// instead of being sent. No network.
using System.Collections.Generic;
using UnityEngine;

namespace GameAnalyticsSDK
{
    /// <summary>Progression event states.</summary>
    public enum GAProgressionStatus { Start, Complete, Fail }

    /// <summary>SDK entry point.</summary>
    public static class GameAnalytics
    {
        /// <summary>Every event sent, as "Progression:Start:World:3" or "Design:Some:Event".</summary>
        public static List<string> Events { get; private set; } = new List<string>();

        /// <summary>Fresh launch: no events.</summary>
        public static void ResetState()
        {
            Events = new List<string>();
        }

        public static void Initialize()
        {
            Debug.Log("GameAnalytics: initialized");
        }

        public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01)
        {
            Send("Progression:" + progressionStatus + ":" + progression01);
        }

        public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01, string progression02)
        {
            Send("Progression:" + progressionStatus + ":" + progression01 + ":" + progression02);
        }

        public static void NewDesignEvent(string eventName)
        {
            Send("Design:" + eventName);
        }

        private static void Send(string gaEvent)
        {
            Events.Add(gaEvent);
            Debug.Log("GameAnalytics: " + gaEvent);
        }
    }
}
