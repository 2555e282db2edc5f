using System;
using UnityEngine;
using UnityEngine.UI;

namespace BrireLio.GameDevKit.GameController
{
    /// <summary>
    /// Screens and texts of the gameplay interface that GDK_GameController drives.
    /// </summary>
    [Serializable]
    public class GamePlayUI
    {
        [Header("Screens")]
        public GameObject PauseScreen;
        public GameObject SettingsScreen;
        public GameObject LevelBrief;
        public GameObject LevelFailed;
        public GameObject LevelComplete;
        public GameObject GameComplete;
        public GameObject RewardsPanel;
        public GameObject GameTimer;
        public GameObject ReasonPanel;

        [Header("Texts")]
        public Text ObjectiveText;
        public Text BriefingText;
        public Text TimerText;
        /// <summary>
        /// One text per level reward, in the order of LevelData.LevelRewards.
        /// </summary>
        public Text[] RewardsText;
        public Text ReasonText;
        public Image ReasonIcon;
    }
}
