using System;
using UnityEngine;
using UnityEngine.Events;

namespace BrireLio.GameDevKit.GameController
{
    /// <summary>
    /// One level of the gameplay scene: its object, players, objectives, items, timer, briefing and
    /// rewards.
    /// </summary>
    [Serializable]
    public class LevelData
    {
        public GameObject LevelObject;

        [Header("Players")]
        public PlayerSpawn PrimaryPlayer;
        public bool EnableSecondaryPlayers;
        public PlayerSpawn[] SecondaryPlayers;

        [Header("Objectives")]
        public Objective[] Objectives;
        public LevelItem[] Items;

        [Header("Timer")]
        public bool EnableTimer;
        public int Minutes;
        public int Seconds;

        [Header("Brief")]
        [Multiline]
        public string LevelBrief;
        public Sprite MasterMsg;

        [Header("Rewards")]
        public bool EnableRewards;
        public LevelReward[] LevelRewards;
    }

    /// <summary>
    /// A player, by its 0-based index in GDK_GameController's players, and where it starts.
    /// </summary>
    [Serializable]
    public class PlayerSpawn
    {
        public int PlayerIndex;
        public Transform SpawnPoint;
    }

    /// <summary>
    /// A level objective: the instruction shown, its marker, and what happens when it is done.
    /// </summary>
    [Serializable]
    public class Objective
    {
        public string Instruction;
        public GameObject ObjectiveMarker;
        public UnityEvent OnObjectiveComplete;
    }

    /// <summary>
    /// An object placed at its spawn point when the level starts.
    /// </summary>
    [Serializable]
    public class LevelItem
    {
        public GameObject Item;
        public Transform SpawnPoint;
    }

    /// <summary>
    /// A reward in one currency, its amount set by the share of level time left.
    /// </summary>
    [Serializable]
    public class LevelReward
    {
        public CurrencyTypes RewardType;
        public RewardCondition[] RewardConditions;
    }

    /// <summary>
    /// Gives RewardAmount when the percent of level time left is within MinMaxTime (both ends
    /// included).
    /// </summary>
    [Serializable]
    public class RewardCondition
    {
        public Vector2 MinMaxTime;
        public int RewardAmount;
    }
}
