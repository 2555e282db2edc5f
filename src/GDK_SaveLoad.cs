using UnityEngine;

/// <summary>
/// Saves, loads and deletes SaveData.Instance as JSON in PlayerPrefs.
/// </summary>
public static class GDK_SaveLoad
{
    const string SaveKey = "SaveData";

    public static void SaveProgress()
    {
        PlayerPrefs.SetString(SaveKey, JsonUtility.ToJson(SaveData.Instance));
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Overwrites the current SaveData.Instance with the saved values; with nothing saved it keeps its defaults.
    /// </summary>
    public static void LoadProgress()
    {
        if (PlayerPrefs.HasKey(SaveKey))
        {
            JsonUtility.FromJsonOverwrite(PlayerPrefs.GetString(SaveKey), SaveData.Instance);
        }
    }

    public static void DeleteProgress()
    {
        PlayerPrefs.DeleteKey(SaveKey);
        PlayerPrefs.Save();
    }
}
