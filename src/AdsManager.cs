using Sirenix.OdinInspector;
using UnityEngine;
using BrireLio.EasyMonetizer;

/// <summary>
/// Static wrapper over EasyMonetizer. Most calls check that the instance exists and is initialized,
/// and log a warning instead of throwing.
/// </summary>
public class AdsManager
{
    public static bool IsInitialized()
    {
        return EasyMonetizer.Instance.IsInitialized();
    }

    /// <summary>
    /// Execute AdEvent with Appropriate type and parameters
    /// <para>If All Ad types are not available, Fallback case will be executed - AppodealInterstitial if available reserve sequence</para>
    /// </summary>
    /// <param name="adType">Required type for elemination execution in Switch Statements</param>
    /// <param name="id">Unique ID representing the sequence for AppodealInterstitial && HouseInterstitial</param>
    /// <param name="currentScene">Stores the currentScene name for further usage in Debugging Processes</param>
    public static void ShowAds(int id, bool enableAd, AdTypes adType, Scenes currentScene)
    {
        // The global ad switch is checked first. Amazon devices then always get the network
        // interstitial, whatever enableAd and adType are.
        if (GDKSettings.IsAdvertisementsEnabled())
        {
            if (!GDKSettings.IsAmazonDevice())
            {
                switch (enableAd)
                {
                    case true:
                        // An AdTypes value not listed here shows nothing.
                        switch (adType)
                        {
                            case AdTypes.NetworkAd:
                                ShowAdvertisement(id, currentScene.ToString());
                                break;
                            case AdTypes.CrossPromo:
                                ShowHouseAdvertisement(id, currentScene.ToString());
                                break;
                            case AdTypes.Both:
                                ShowBothAdvertisements(id, currentScene.ToString());
                                break;
                        }
                        break;
                    // enableAd false does not suppress ads; it routes to the counter-gated
                    // cross-promotion path.
                    case false:
                        ShowHouseAdvertisementConditional(id, currentScene.ToString());
                        break;
                }
            }
            else
            {
                ShowAdvertisement(id, currentScene.ToString());
            }
        }
    }

    /// <summary>
    /// Displays a single type of AD.
    /// <para>If Appodeal is not available, House Advertisements will be given priority by default.</para>
    /// </summary>
    /// <param name="sequenceID">Unique ID representing the sequence for AppodealInterstitial && HouseInterstitial</param>
    public static void ShowAdvertisement(int sequenceID, string SceneName)
    {
        if (EasyMonetizer.Instance != null)
        {
            if (IsInitialized())
            {
                // A player with RemoveAds still passes the instance and init checks, but no
                // interstitial is requested.
                if (!SaveData.Instance.RemoveAds)
                {
                    GDKSettings.ShowMessage("Show Advertisement Called ----------> Sequence ID : " + sequenceID + " | Scene : " + SceneName);
                    EasyMonetizer.Instance.ShowInterstitialAd(sequenceID);
                }
            }
            else
            {
                GDKSettings.ShowWarning("EasyMonetizer Instance Not Initialized !");
            }
        }
        else
        {
            GDKSettings.ShowWarning("EasyMonetizer Instance Not Found !");
        }
    }

    /// <summary>
    /// Displays a House Ad based on Conditions , else displays default Appodeal Ad.
    /// </summary>
    /// <param name="sequenceID">Unique ID representing the sequence for AppodealInterstitial && HouseInterstitial</param>
    public static void ShowHouseAdvertisement(int sequenceID, string SceneName)
    {
        // EasyMonetizer.Instance must exist whenever this branch runs. Heyzap is tried first, then
        // Raven; the network interstitial is the fallback only when both return false.
        if (!SaveData.Instance.RemoveAds && GDKSettings.IsCrossPromoEnabled())
        {
            if (EasyMonetizer.Instance.ShowHeyzapInterstitialAd())
            {
                // The banner is hidden whenever a house interstitial is actually shown.
                HideBanner();
                GDKSettings.ShowMessage("Show House Advertisement (Heyzap) Called ----------> Scene : " + SceneName);
            }
            else if (EasyMonetizer.Instance.ShowRavenInterstitialAd())
            {
                HideBanner();
                GDKSettings.ShowMessage("Show House Advertisement (Raven) Called ----------> Scene : " + SceneName);
            }
            else
            {
                ShowAdvertisement(sequenceID, SceneName);
            }
        }
    }

    /// <summary>
    /// Displays Appodeal Ad first based on some conditions, else displays House Ad if condition is true
    /// </summary>
    /// <param name="sequenceID">Unique ID representing the sequence for AppodealInterstitial && HouseInterstitial</param>
    public static void ShowHouseAdvertisementConditional(int sequenceID, string SceneName)
    {
        if (!SaveData.Instance.RemoveAds && GDKSettings.IsCrossPromoEnabled())
        {
            if (EasyMonetizer.Instance != null)
            {
                if (IsInitialized())
                {
                    // A house ad is tried only when the counter is a multiple of 5 (0, 5, 10 …).
                    // This path has no network ad fallback.
                    if (SaveData.Instance.RavenAdsConditionalCounter % 5 == 0)
                    {
                        if (EasyMonetizer.Instance.ShowHeyzapInterstitialAd())
                        {
                            HideBanner();
                            GDKSettings.ShowMessage("Show House Advertisement (Heyzap) Called ----------> Scene : " + SceneName);
                        }
                        else if (EasyMonetizer.Instance.ShowRavenInterstitialAd())
                        {
                            HideBanner();
                            GDKSettings.ShowMessage("Show House Advertisement (Raven) Called ----------> Scene : " + SceneName);
                        }
                    }
                }
                else
                {
                    GDKSettings.ShowWarning("EasyMonetizer Instance Not Initialized !");
                }

                // Post-increment compares the old value. The values run up to 6, and the call
                // that sees 6 resets the counter to 1. Progress is saved only on that reset.
                if (SaveData.Instance.RavenAdsConditionalCounter++ > 5)
                {
                    SaveData.Instance.RavenAdsConditionalCounter = 1;
                    GDK_SaveLoad.SaveProgress();
                }
            }
            else
            {
                GDKSettings.ShowWarning("EasyMonetizer Instance Not Found !");
            }
        }
    }

    /// <summary>
    /// Select one of the two types of ads - In a Sequential Order Selection
    /// </summary>
    /// <param name="sequenceID">Unique ID representing the sequence for AppodealInterstitial && HouseInterstitial</param>
    public static void ShowBothAdvertisements(int sequenceID, string SceneName)
    {
        if (!SaveData.Instance.RemoveAds)
        {
            if (EasyMonetizer.Instance != null)
            {
                if (IsInitialized())
                {
                    // An even counter with cross-promotion on tries a house ad; every other case
                    // shows the network interstitial.
                    if (SaveData.Instance.RavenAdsCounter % 2 == 0 && GDKSettings.IsCrossPromoEnabled())
                    {
                        if (EasyMonetizer.Instance.ShowHeyzapInterstitialAd())
                        {
                            HideBanner();
                            GDKSettings.ShowMessage("Show House Advertisement Called ----------> Scene : " + SceneName);
                        }
                        else if (EasyMonetizer.Instance.ShowRavenInterstitialAd())
                        {
                            HideBanner();
                            GDKSettings.ShowMessage("Show House Advertisement (Raven) Called ----------> Scene : " + SceneName);
                        }
                        else
                        {
                            ShowAdvertisement(sequenceID, SceneName);
                        }
                    }
                    else
                    {
                        ShowAdvertisement(sequenceID, SceneName);
                    }

                    // From 1, the counter cycles 1, 2, 3 and then resets, so only the second call
                    // in each group of three tries a house ad.
                    if (SaveData.Instance.RavenAdsCounter++ > 2)
                    {
                        SaveData.Instance.RavenAdsCounter = 1;
                        GDK_SaveLoad.SaveProgress();
                    }
                }
                else
                {
                    GDKSettings.ShowWarning("EasyMonetizer Instance Not Initialized !");
                }
            }
            else
            {
                GDKSettings.ShowWarning("EasyMonetizer Instance Not Found !");
            }
        }
    }

    /// <summary>
    /// Shows the Raven Floating Icon
    /// </summary>
    public static void ShowIcon()
    {
        if (EasyMonetizer.Instance != null)
        {
            if (IsInitialized())
            {
                // The icon requires cross-promotion but ignores RemoveAds, unlike
                // ShowRavenNativeAd.
                if (GDKSettings.IsCrossPromoEnabled())
                {
                    GDKSettings.ShowMessage("Show Icon Called ---------->");
                    EasyMonetizer.Instance.ShowRavenIconAd();
                }
            }
            else
            {
                GDKSettings.ShowWarning("EasyMonetizer Instance Not Initialized !");
            }
        }
        else
        {
            GDKSettings.ShowWarning("EasyMonetizer Instance Not Found !");
        }
    }

    /// <summary>
    /// Destroy the Raven Floating Icon
    /// </summary>
    public static void DestroyIcon()
    {
        if (EasyMonetizer.Instance != null)
        {
            if (IsInitialized())
            {
                GDKSettings.ShowMessage("Destroy Icon Called ---------->");
                EasyMonetizer.Instance.HideRavenIconAd();
            }
            else
            {
                GDKSettings.ShowWarning("EasyMonetizer Instance Not Initialized !");
            }
        }
        else
        {
            GDKSettings.ShowWarning("EasyMonetizer Instance Not Found !");
        }
    }

    /// <summary>
    /// Shows the Raven Native Ad
    /// </summary>
    public static void ShowRavenNativeAd()
    {
        if (!SaveData.Instance.RemoveAds)
        {
            if (EasyMonetizer.Instance != null)
            {
                if (IsInitialized())
                {
                    if (GDKSettings.IsCrossPromoEnabled())
                    {
                        GDKSettings.ShowMessage("Show NativeAd Called ---------->");
                        EasyMonetizer.Instance.ShowRavenNativeAd();
                    }
                }
                else
                {
                    GDKSettings.ShowWarning("EasyMonetizer Instance Not Initialized !");
                }
            }
            else
            {
                GDKSettings.ShowWarning("EasyMonetizer Instance Not Found !");
            }
        }
    }

    /// <summary>
    /// hides the Raven Native Ad
    /// </summary>
    public static void HideRavenNativeAd()
    {
        if (EasyMonetizer.Instance != null)
        {
            if (IsInitialized())
            {
                GDKSettings.ShowMessage("Hide NativeAd Called ---------->");
                EasyMonetizer.Instance.HideRavenNativeAd();
            }
            else
            {
                GDKSettings.ShowWarning("EasyMonetizer Instance Not Initialized !");
            }
        }
        else
        {
            GDKSettings.ShowWarning("EasyMonetizer Instance Not Found !");
        }
    }

    /// <summary>
    /// Displays the Appodeal Banner Ad with the specified Index
    /// </summary>
    /// <param name="index">Index of the Banner Ad</param>
    public static void ShowBanner(int index)
    {
        if (EasyMonetizer.Instance != null)
        {
            if (IsInitialized())
            {
                if (!SaveData.Instance.RemoveAds)
                {
                    EasyMonetizer.Instance.ShowBannerAd(index);
                    GDKSettings.ShowMessage("Show Banner Called ---------->");
                }
            }
            else
            {
                GDKSettings.ShowWarning("EasyMonetizer Instance Not Initialized !");
            }
        }
        else
        {
            GDKSettings.ShowWarning("EasyMonetizer Instance Not Found !");
        }
    }

    /// <summary>
    /// Simply Hide The Visibility of Banner Ad
    /// </summary>
    public static void HideBanner()
    {
        if (EasyMonetizer.Instance != null)
        {
            if (IsInitialized())
            {
                GDKSettings.ShowMessage("Hide Banner Called ---------->");
                EasyMonetizer.Instance.HideBannerAd();
            }
            else
            {
                GDKSettings.ShowWarning("EasyMonetizer Instance Not Initialized !");
            }
        }
        else
        {
            GDKSettings.ShowWarning("EasyMonetizer Instance Not Found !");
        }
    }

    /// <summary>
    /// Execute the Hide Method
    /// </summary>
    public static void DestroyBanner()
    {
        if (EasyMonetizer.Instance != null)
        {
            if (IsInitialized())
            {
                GDKSettings.ShowMessage("Destroy Banner Called ---------->");
                EasyMonetizer.Instance.HideBannerAd();
            }
            else
            {
                GDKSettings.ShowWarning("EasyMonetizer Instance Not Initialized !");
            }
        }
        else
        {
            GDKSettings.ShowWarning("EasyMonetizer Instance Not Found !");
        }
    }

    /// <summary>
    /// Creates and shows a Native Ad at fixed location
    /// </summary>
    /// <param name="index">Index of the Native Ad</param>
    public static void ShowNativeAd(int index)
    {
        if (EasyMonetizer.Instance != null)
        {
            if (IsInitialized())
            {
                GDKSettings.ShowMessage("Show NativeAd Called ---------->");
                EasyMonetizer.Instance.ShowNativeAd(index);
            }
            else
            {
                GDKSettings.ShowWarning("EasyMonetizer Instance Not Initialized !");
            }
        }
        else
        {
            GDKSettings.ShowWarning("EasyMonetizer Instance Not Found !");
        }
    }

    /// <summary>
    /// Destroy Native Ad Prefab from the Scene
    /// </summary>
    public static void HideNativeAd()
    {
        if (EasyMonetizer.Instance != null)
        {
            if (IsInitialized())
            {
                GDKSettings.ShowMessage("Destroy NativeAd Called ---------->");
                EasyMonetizer.Instance.HideNativeAd();
            }
            else
            {
                GDKSettings.ShowWarning("EasyMonetizer Instance Not Initialized !");
            }
        }
        else
        {
            GDKSettings.ShowWarning("EasyMonetizer Instance Not Found !");
        }
    }

    /// <summary>
    /// Sends a Debug Event on Scene Change
    /// </summary>
    /// <param name="CurrentScene">Stores the currentScene name for further usage in Debugging Processes</param>
    public static void SceneLoadEvent(string CurrentScene)
    {
        if (EasyMonetizer.Instance != null)
        {
            if (IsInitialized())
            {
                EasyMonetizer.Instance.SceneLoadedEvent(CurrentScene);
            }
            else
            {
                GDKSettings.ShowWarning("EasyMonetizer Instance Not Initialized !");
            }
        }
        else
        {
            GDKSettings.ShowWarning("EasyMonetizer Instance Not Found !");
        }
    }

    /// <summary>
    /// Sends a Debug Event on Gameplay Scene Change
    /// </summary>
    /// <param name="CurrentScene">Stores the currentScene name for further usage in Debugging Processes</param>
    /// <param name="LevelIndex">Level On which the current player is playing</param>
    public static void SceneLoadEvent(string CurrentScene, int LevelIndex)
    {
        if (EasyMonetizer.Instance != null)
        {
            if (IsInitialized())
            {
                EasyMonetizer.Instance.SceneLoadedEvent(CurrentScene, LevelIndex);
            }
            else
            {
                GDKSettings.ShowWarning("EasyMonetizer Instance Not Found !");
            }
        }
    }

    /// <summary>
    /// Sends a Debug Event when player completes a level
    /// </summary>
    /// <param name="levelIndex">Level that player Completed !</param>
    public static void LevelCompletedEvent(int levelIndex)
    {
        if (EasyMonetizer.Instance != null)
        {
            if (IsInitialized())
            {
                EasyMonetizer.Instance.LevelCompletedEvent(levelIndex);
            }
            else
            {
                GDKSettings.ShowWarning("EasyMonetizer Instance Not Found !");
            }
        }
        else
        {
            GDKSettings.ShowWarning("EasyMonetizer Instance Not Found !");
        }
    }

    /// <summary>
    /// Sends a Debug Event when player failes a level
    /// </summary>
    /// <param name="levelIndex">Level that player Failed !</param>
    public static void LevelFailedEvent(int levelIndex)
    {
        if (EasyMonetizer.Instance != null)
        {
            if (IsInitialized())
            {
                EasyMonetizer.Instance.LevelFailedEvent(levelIndex);
            }
            else
            {
                GDKSettings.ShowWarning("EasyMonetizer Instance Not Found !");
            }
        }
        else
        {
            GDKSettings.ShowWarning("EasyMonetizer Instance Not Found !");
        }
    }

    /// <summary>
    /// Permenantly Removes Ads from the Game
    /// </summary>
    public static void PermenantRemoveAds()
    {
        // The banner is hidden before the flag is set, because ShowBanner checks RemoveAds only
        // when showing. Saving keeps the removal across launches.
        DestroyBanner();
        SaveData.Instance.RemoveAds = true;
        GDK_SaveLoad.SaveProgress();
    }
}
