using System;
using UnityEngine;

namespace BrireLio.GameDevKit.GameController
{
    /// <summary>
    /// A playable character in the gameplay scene and the controls that drive it.
    /// </summary>
    [Serializable]
    public class PlayerAttributes
    {
        public GameObject PlayerObject;
        /// <summary>
        /// Shown and made interactive only while this player is the current one.
        /// </summary>
        public CanvasGroup PlayerControls;
    }
}
