using System;
using System.Collections.Generic;

/// <summary>
/// The player's progress and settings, saved as JSON by GDK_SaveLoad.
/// </summary>
[Serializable]
public class SaveData
{
    /// <summary>
    /// The progress in use; GameManager.InitializeGame creates it and loads the saved values into it.
    /// </summary>
    public static SaveData Instance;

    public int Coins;
    /// <summary>
    /// Highest unlocked level, 1-based.
    /// </summary>
    public int Level = 1;
    public List<bool> isPlayerUnlocked = new List<bool>();
    public List<bool> Weapons = new List<bool>();
    public float MusicVolume;
    public float SFXVolume;
    /// <summary>
    /// True while the all-in-apps bundle is still on offer.
    /// </summary>
    public bool BuyAllInapps = true;
    public bool AllLevelsLock = true;
    public bool RemoveAds;
    public int RavenAdsCounter = 1;
    public int RavenAdsConditionalCounter;
}
