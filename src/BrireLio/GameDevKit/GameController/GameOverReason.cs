using System;
using UnityEngine;

namespace BrireLio.GameDevKit.GameController
{
    /// <summary>
    /// Why a level was lost, shown on the reason panel; GameManager.GameLoose picks one by index.
    /// </summary>
    [Serializable]
    public class GameOverReason
    {
        public Sprite Icon;
        [Multiline]
        public string Reason;
    }
}
