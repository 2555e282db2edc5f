#pragma warning disable 618
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Networking;
using System.Collections.Generic;
using System;
using System.IO;

/// <summary>
/// Game Development Kit settings.
/// </summary>
[HideMonoScript]
public class GDKSettings : ScriptableObject
{
    public enum BrandNames
    {
        ObleRix,
        QuavoTix,
        IxdaVo
    }

    public enum ProjectCategory
    {
        Action,
        Adventure,
        Arcade,
        Board,
        Card,
        Casino,
        Casual,
        Education,
        Music,
        Puzzle,
        Racing,
        RolePlaying,
        Simulation,
        Sports,
        Strategy,
        Trivia,
        Word
    }

    public enum AdType
    {
        ICON,
        INTERSTITIAL
    }

    [Serializable]
    public class GDKProjectSettingData
    {
        public string bundleId;
        public string version;
        public string platform;
        public string projectName;
        public string projectBrand;
        public string projectCategory;
        public int showAds;
        public int showCrossPromoAds;

        #region Reference

        /*
        bundleId ⇒ Send your bundle identifier.
        version ⇒ Send your project version as it appears in build settings.
        platform ⇒ Options are: Android/iOS/WebGL
        projectName ⇒ Send project name without space as it appears in build settings.
        showAds ⇒ 0 flag to disables Ad sequence, 1 flag to enable Ad sequence.
        showCrossPromoAds ⇒ 0 flag to disables Ad sequence, 1 flag to enable Ad sequence.
        projectBrand ⇒ Brand to which this project belongs to.
        projectCategory ⇒ Category of this project.
        */

        #endregion
    }

    [Serializable]
    public class MoreFunURL
    {
        public string amazonMoreFun;
        public string googleMoreFun;
        public string iOSMoreFun;
        public string fbLikeUs;
    }

    #region RateUs URLs

    /// <summary>
    /// Insert RateUs URL for GooglePlay.
    /// </summary>
    [LabelText("Google Play")]
    [DisplayAsString]
    [BoxGroup("Project/PROJECT SETTINGS/RateUs URLs")]
    public string GooglePlay_RateUs = string.Empty;

    [Serializable]
    public class CrossPromoAdData
    {
        public Texture2D image;

        [Header("Use for iOS only")]
        public string iosRateUsLink;
    }

    [Serializable]
    public class CrossPromoAdId
    {
        public string adId;
    }

    /// <summary>
    /// Insert RateUs URL for Amazon.
    /// </summary>
    [DisplayAsString]
    [LabelText("Amazon Store")]
    [BoxGroup("Project/PROJECT SETTINGS/RateUs URLs")]
    public string Amazon_RateUs = string.Empty;

    /// <summary>
    /// Insert RateUs URL for iOS.
    /// </summary>
    [LabelText("Apple Store")]
    [DisplayAsString]
    [BoxGroup("Project/PROJECT SETTINGS/RateUs URLs")]
    public string AppleStore_RateUs = string.Empty;
    #endregion

    #region More Fun URL
    /// <summary>
	/// The more fun GooglePlay.
	/// </summary>
    [DisplayAsString]
    [BoxGroup("Project/PROJECT SETTINGS/MoreFun URLs")]
    public string GooglePlay = "Link not fetched from server yet.";

    /// <summary>
    /// The more fun amazon.
    /// </summary>
    [DisplayAsString]
    [BoxGroup("Project/PROJECT SETTINGS/MoreFun URLs")]
    public string AmazonStore = "Link not fetched from server yet.";

    /// <summary>
    /// The more fun iOS.
    /// </summary>
    [DisplayAsString]
    [BoxGroup("Project/PROJECT SETTINGS/MoreFun URLs")]
    public string AppleStore = "Link not fetched from server yet.";

    /// <summary>
    /// The facebook URL.
    /// </summary>
    [DisplayAsString]
    [BoxGroup("Project/PROJECT SETTINGS/Social URLs")]
    public string FacebookPage = "Link not fetched from server yet.";
    #endregion

    #region GAME SETTINGS
    [BoxGroup("Game/GAME SETTINGS/PlayableLevels", false), FoldoutGroup("Game/GAME SETTINGS")]
    public int PlayableLevels = 10;

    [BoxGroup("Game/GAME SETTINGS/LockLevels", false), FoldoutGroup("Game/GAME SETTINGS")]
    public bool LockLevels = true;

    [BoxGroup("Game/GAME SETTINGS/TotalPlayers", false), FoldoutGroup("Game/GAME SETTINGS")]
    public int TotalPlayers = 3;

    [BoxGroup("Game/GAME SETTINGS/LockPlayers", false), FoldoutGroup("Game/GAME SETTINGS")]
    public bool LockPlayers = true;

    [BoxGroup("Game/GAME SETTINGS/Fade", false), FoldoutGroup("Game/GAME SETTINGS")]
    [VerticalGroup("Game", PaddingBottom = 5f)]
    [Range(0, 5)]
    public float FadeDuration;
    #endregion

    /// <summary>
    /// Unique organization signature to identify every project is from the authorized organization.
    /// </summary>
    [VerticalGroup("Project", PaddingBottom = 5f)]
    [ValidateInput("ValidateSignature", "Please provide your user signature !", InfoMessageType.Error)]
    [BoxGroup("Project/PROJECT SETTINGS/Signature", false)]
    [FoldoutGroup("Project/PROJECT SETTINGS")]
    public string UserSignature;

    bool ProjectSynced;
    bool CanCreateProject;
    bool CanUploadIcon;
    bool CanUploadInterstitial;
    bool CanCreateCrossPromoIDs;

    CrossPromoAdData IconData;
    CrossPromoAdData[] InterstitialData;

    [InfoBox("EasyMonetizer is not present in the project !", InfoMessageType.Warning, "EMNotAvailable")]
    [TableList(ShowIndexLabels = false, DrawScrollView = false)]
    [VerticalGroup("Advertisement", PaddingBottom = 5f)]
    [FoldoutGroup("Advertisement/ADVERTISEMENT SETTINGS")]
    public List<advertisementSettings> AdvertisementSequence = new List<advertisementSettings>();

    /// <summary>
    /// Project information displayed in editor.
    /// </summary>
    [DisplayAsString]
    [BoxGroup("Project/PROJECT SETTINGS/Project Information")]
    public string ProjectName;

    [BoxGroup("Project/PROJECT SETTINGS/Project Information")]
    [DisplayAsString]
    public string CompanyName;

    [BoxGroup("Project/PROJECT SETTINGS/Project Information")]
    [DisplayAsString]
    public string BundleIdentifier;

    [DisplayAsString]
    [ValidateInput("ValidateAppleID", "Please enter an Apple ID in Windows/Voxel Busters/NativePlugins/Open NPSettings -> Application Settings/iOS/Store Identifier", InfoMessageType.Error)]
    [BoxGroup("Project/PROJECT SETTINGS/Project Information")]
    public string AppleID;

    [DisplayAsString]
    [BoxGroup("Project/PROJECT SETTINGS/Project Information")]
    public string ProjectVersion;

    [BoxGroup("Project/PROJECT SETTINGS/Project Information")]
    [ValidateInput("ValidateBundleIdentifier", "Please enter a valid bundle identifier in PlayerSettings !", InfoMessageType.Error)]
    public BrandNames Brand;

    [BoxGroup("Project/PROJECT SETTINGS/Project Information")]
    public ProjectCategory Category;

    [BoxGroup("Project/PROJECT SETTINGS/Project Information/Advertisement Settings")]
    [LabelWidth(150)]
    public bool EnableAdvertisements = false;

    [BoxGroup("Project/PROJECT SETTINGS/Project Information/Advertisement Settings")]
    [LabelWidth(150)]
    public bool EnableCrossPromo = false;
    #region AD META

    [BoxGroup("Project/PROJECT SETTINGS/Advertisement Meta/Project Icon")]
    [FoldoutGroup("Project/PROJECT SETTINGS/Advertisement Meta")]
    [InlineEditor(InlineEditorModes.LargePreview)]
    [ValidateInput("ValidateIcon", "Please assign an icon !", InfoMessageType.Error)]
    public Texture2D Icon;

    [BoxGroup("Project/PROJECT SETTINGS/Advertisement Meta/Interstitial Images")]
    [ValidateInput("ValidateInterstitialAds", "Please assign an interstitial image !", InfoMessageType.Error)]
    [InlineEditor(InlineEditorModes.LargePreview)]
    public Texture2D[] InterstitialAds;
    #endregion

    /// <summary>
    /// Logs state to enable or disable logs.
    /// </summary>
    [BoxGroup("Project/PROJECT SETTINGS/Project Information/Debug Settings")]
    [LabelWidth(150)]
    public bool EnableLogs;

    // Urls
    string ProjectDataURL = string.Empty;
    string AdImageURL = string.Empty;
    string CrossPromoIDSyncURL = string.Empty;
    string CrossPromoIDFetchURL = string.Empty;
    string SceneAdStatusURL = string.Empty;

    private bool ValidateSignature(string signature, ref string errorMessage)
    {
        // Null or empty fails first; the length check below reads the UserSignature field rather
        // than the parameter, which is the same value when Odin validates this field.
        if (signature == null || signature == string.Empty)
        {
            errorMessage = "Please provide your user signature !";
            return false;
        }
        else
        {
            // Accepted lengths run from 35 to 55 characters inclusive, so 34 or 56 characters are
            // rejected.
            if (UserSignature.Length < 35 || UserSignature.Length > 55)
            {
                errorMessage = "Please provide a valid user signature !";
                return false;
            }
            else
            {
                return true;
            }
        }
    }

    private bool ValidateBundleIdentifier(BrandNames brand, ref string errorMessage)
    {
        if (!IsBundleIDValid())
        {
            errorMessage = "Please enter a valid bundle identifier in PlayerSettings !";
            return false;
        }
        else
        {
            return true;
        }
    }

    private bool IsBundleIDValid()
    {
        bool result = false;

        // Reads the brand through the shared Instance, not this object, so an unsaved or second
        // asset is judged by the loaded asset's brand.
        switch (Instance.Brand)
        {
            case BrandNames.ObleRix:
                if (Application.identifier != string.Empty)
                {
                    // The check is case-sensitive: the lower-cased brand name or the alternate
                    // token must appear somewhere in Application.identifier.
                    if (Application.identifier.Contains(BrandNames.ObleRix.ToString().ToLower()) || Application.identifier.Contains("soltavex"))
                    {
                        result = true;
                    }
                    else
                    {
                        result = false;
                    }
                }
                else
                {
                    result = false;
                }
                break;

            case BrandNames.QuavoTix:
                if (Application.identifier != string.Empty)
                {
                    if (Application.identifier.Contains(BrandNames.QuavoTix.ToString().ToLower()) || Application.identifier.Contains("galvotor"))
                    {
                        result = true;
                    }
                    else
                    {
                        result = false;
                    }
                }
                else
                {
                    result = false;
                }
                break;

            case BrandNames.IxdaVo:
                if (Application.identifier != string.Empty)
                {
                    if (Application.identifier.Contains(BrandNames.IxdaVo.ToString().ToLower()) || Application.identifier.Contains("pribevia"))
                    {
                        result = true;
                    }
                    else
                    {
                        result = false;
                    }
                }
                else
                {
                    result = false;
                }
                break;
        }

        return result;
    }

    private bool ValidateAppleID(string ID, ref string errorMessage)
    {
        if (ID == string.Empty)
        {
            return false;
        }

        return true;
    }

    private bool ValidateIcon(Texture2D icon)
    {
        if (icon == null)
        {
            return false;
        }

        return true;
    }

    private bool ValidateInterstitialAds(Texture2D[] interstitials, ref string errorMessage)
    {
        bool returnState = false;

        // A null array here would throw; an empty array is reported as needing at least one image.
        if (interstitials.Length > 0)
        {
            for (int i = 0; i < interstitials.Length; i++)
            {
                // A null slot stops the scan at once and its index is reported.
                if (interstitials[i] == null)
                {
                    errorMessage = "Please assign an interstitial image at index: " + i;
                    returnState = false;
                    break;
                }

                // Duplicates are matched by texture name, not reference, so two different textures
                // with the same name are rejected.
                for (int j = 0; j < interstitials.Length; j++)
                {
                    if (j != i && interstitials[j] != null && interstitials[j].name == interstitials[i].name)
                    {
                        errorMessage = "You have assigned same interstitial images at index: " + i + " and " + j;
                        returnState = false;
                        break;
                    }

                    // Set on every pass that finds no clash, so an element is valid only after
                    // comparing it with all others without a break.
                    returnState = true;
                }

                if (!returnState)
                {
                    break;
                }
            }
            return returnState;
        }
        else
        {
            errorMessage = "You must add at least 1 interstitial image !";
            return false;
        }
    }

    [Serializable]
    public class advertisementSettings
    {
        [TableColumnWidth(30, true, Resizable = false)]
        public bool Use;

        [TableColumnWidth(100, true, Resizable = false)]
        public int SequenceID;

        [TableColumnWidth(120, true, Resizable = false)]
        public AdTypes AdType;

        public Scenes SceneName;

        public advertisementSettings(bool enabled, Scenes scene, AdTypes adtypes, int id)
        {
            Use = enabled;
            SceneName = scene;
            AdType = adtypes;
            SequenceID = id;
        }
    }

    /// <summary>
    /// Gets instance.
    /// </summary>
    /// <value>The instance.</value>
    static GDKSettings Instance
    {
        get
        {
            if (instance == null)
            {
                // The path is relative to a Resources folder and matches GDKSettingsPath plus
                // GDKSettingsAssetName; if nothing loads, a blank in-memory instance is used,
                // which is never saved and holds default values.
                instance = Resources.Load("BrireLio/GameDevKit/GDKSettings") as GDKSettings;
                if (instance == null)
                {
                    instance = CreateInstance<GDKSettings>();
                }
            }
            return instance;
        }
    }

    /// <summary>
    /// The settings asset name.
    /// </summary>
    private const string GDKSettingsAssetName = "GDKSettings";

    /// <summary>
    /// The asset path.
    /// </summary>
    private const string GDKSettingsPath = "Resources/BrireLio/GameDevKit";

    /// <summary>
    /// The asset extention.
    /// </summary>
    private const string GDKSettingsAssetExtension = ".asset";

    /// <summary>
    /// The instance.
    /// </summary>
    private static GDKSettings instance;

    bool EMNotAvailable = true;
    string adInterstitialName = "AdInterstitial";

    #region Life Cycle
    /// <summary>
    /// Raises the enable event.
    /// </summary>
    void OnEnable()
    {
        CheckEMDirectory();
    }
    #endregion

    #region Required Functions
    public static string GetCurrentPlatform()
    {
        // Always reports Android whatever the build target.
        return "Android";
    }

    /// <summary>
    /// Gets the rate us URL as per platform.
    /// </summary>
    /// <returns>The rate us URL.</returns>
    public static string GetRateUsURL()
    {
        // iOS gets the Apple link. Amazon devices are recognised only by "Amazon" or "amazon" in the
        // device model; every other device gets the Google Play link.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return Instance.AppleStore_RateUs;
        }
        if (SystemInfo.deviceModel.Contains("Amazon") || SystemInfo.deviceModel.Contains("amazon"))
        {
            return Instance.Amazon_RateUs;
        }
        else
        {
            return Instance.GooglePlay_RateUs;
        }
    }

    /// <summary>
    /// Check if the app is built for Amazon devices for deciding the URL to be displayed.
    /// </summary>
    /// <returns><c>true</c>, if amazon device was ised, <c>false</c> otherwise.</returns>
    public static bool IsAmazonDevice()
    {
        if (SystemInfo.deviceModel.Contains("Amazon") || SystemInfo.deviceModel.Contains("amazon"))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Gets the more fun URL as per platform.
    /// </summary>
    /// <returns>The more fun URL.</returns>
    public static string GetMoreFunURL()
    {
        // Same platform and device-model tests as GetRateUsURL.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return Instance.AppleStore;
        }
        if (SystemInfo.deviceModel.Contains("Amazon") || SystemInfo.deviceModel.Contains("amazon"))
        {
            return Instance.AmazonStore;
        }
        return Instance.GooglePlay;
    }

    /// <summary>
    /// The caller to get FB URl.
    /// </summary>
    /// <returns>The FB URL.</returns>
    public static string GetFacebookURL()
    {
        return Instance.FacebookPage;
    }

    /// <summary>
    /// Gets the user signature.
    /// </summary>
    /// <returns>The user signature.</returns>
    public static string GetUserSignature()
    {
        return Instance.UserSignature;
    }

    /// <summary>
    /// Gets the project brand.
    /// </summary>
    /// <returns>The project brand.</returns>
    public static string GetProjectBrand()
    {
        return Instance.Brand.ToString();
    }

    /// <summary>
    /// Gets the total players.
    /// </summary>
    /// <returns>The total players.</returns>
    public static int GetTotalPlayers()
    {
        return Instance.TotalPlayers;
    }

    /// <summary>
    /// Sets the total players.
    /// </summary>
    /// <param name="count">Count.</param>
    public static void SetTotalPlayers(int count)
    {
        // Writes to the loaded asset; in the editor this change can persist in the asset, while in
        // a player build it lasts only for the session.
        Instance.TotalPlayers = count;
    }

    /// <summary>
    /// Gets the playable levels.
    /// </summary>
    /// <returns>The playable levels.</returns>
    public static int GetPlayableLevels()
    {
        return Instance.PlayableLevels;
    }

    /// <summary>
    /// Gets the fade duration.
    /// </summary>
    /// <returns>The fade duration.</returns>
    public static float GetFadeDuration()
    {
        return Instance.FadeDuration;
    }

    /// <summary>
    /// Gets the level lock status.
    /// </summary>
    /// <returns><c>true</c>, if level lock status was gotten, <c>false</c> otherwise.</returns>
    public static bool GetLevelLockStatus()
    {
        return Instance.LockLevels;
    }

    /// <summary>
    /// Gets characters lock status.
    /// </summary>
    /// <returns><c>true</c>, if player lock status was gotten, <c>false</c> otherwise.</returns>
    public static bool GetPlayerLockStatus()
    {
        return Instance.LockPlayers;
    }

    /// <summary>
    /// Sets the advertisements enabled.
    /// </summary>
    /// <param name="state">If set to <c>true</c> state.</param>
    public static void SetAdvertisementsEnabled(bool state)
    {
        Instance.EnableAdvertisements = state;
    }

    /// <summary>
    /// Sets the cross promo enabled.
    /// </summary>
    /// <param name="state">If set to <c>true</c> state.</param>
    public static void SetCrossPromoEnabled(bool state)
    {
        Instance.EnableCrossPromo = state;
    }

    /// <summary>
    /// Checks if advertisements are enabled.
    /// </summary>
    /// <returns><c>true</c>, if advertisements enabled was ised, <c>false</c> otherwise.</returns>
    public static bool IsAdvertisementsEnabled()
    {
        return Instance.EnableAdvertisements;
    }

    /// <summary>
    /// Checks if cross promo is enabled.
    /// </summary>
    /// <returns><c>true</c>, if cross promo enabled was ised, <c>false</c> otherwise.</returns>
    public static bool IsCrossPromoEnabled()
    {
        return Instance.EnableCrossPromo;
    }

    /// <summary>
    /// Gets id according to passed scene enum.
    /// </summary>
    /// <returns>The current scene sequence ID.</returns>
    /// <param name="Scene">Scene.</param>
    public static int GetCurrentSceneSequenceID(Scenes Scene)
    {
        var sequenceId = 0;
        // The last matching entry wins when a scene appears more than once; an unlisted scene
        // gives 0.
        for (int i = 0; i < Instance.AdvertisementSequence.Count; i++)
        {
            if (Instance.AdvertisementSequence[i].SceneName.Equals(Scene))
            {
                sequenceId = Instance.AdvertisementSequence[i].SequenceID;
            }
        }
        return sequenceId;
    }

    /// <summary>
    /// Gets AdType according to passed scene enum.
    /// </summary>
    /// <returns>The current scene AdType.</returns>
    /// <param name="Scene">Scene.</param>
    public static AdTypes GetCurrentSceneAdType(Scenes Scene)
    {
        // An unlisted scene falls back to NetworkAd; with duplicates the last entry wins.
        var adType = AdTypes.NetworkAd;
        for (int i = 0; i < Instance.AdvertisementSequence.Count; i++)
        {
            if (Instance.AdvertisementSequence[i].SceneName.Equals(Scene))
            {
                adType = Instance.AdvertisementSequence[i].AdType;
            }
        }
        return adType;
    }

    /// <summary>
    /// Gets the current scene ad status.
    /// </summary>
    /// <returns><c>true</c>, if current scene ad status was gotten, <c>false</c> otherwise.</returns>
    /// <param name="Scene">Scene.</param>
    public static bool GetCurrentSceneAdStatus(Scenes Scene)
    {
        // Ads default to on for scenes missing from the sequence, so leaving a scene out never
        // disables its ads.
        bool status = true;
        for (int i = 0; i < Instance.AdvertisementSequence.Count; i++)
        {
            if (Instance.AdvertisementSequence[i].SceneName.Equals(Scene))
            {
                status = Instance.AdvertisementSequence[i].Use;
            }
        }
        return status;
    }

    /// <summary>
    /// Sets the advertisement sequence.
    /// </summary>
    /// <param name="sceneName">Scene name.</param>
    /// <param name="useIt">If set to <c>true</c> use it.</param>
    /// <param name="adType">Ad type.</param>
    public static void SetAdvertisementSequence(string sceneName, bool useIt, AdTypes adType)
    {
        for (int i = 0; i < Instance.AdvertisementSequence.Count; i++)
        {
            // Matches by the enum's name text, case-sensitively, and updates every entry for that
            // scene; an unknown name changes nothing.
            if (Instance.AdvertisementSequence[i].SceneName.ToString().CompareTo(sceneName) == 0)
            {
                Instance.AdvertisementSequence[i].Use = useIt;
                Instance.AdvertisementSequence[i].AdType = adType;
            }
        }
    }
    #endregion

    #region Utility Functions
    /// <summary>
    /// Checks if EasyMonetizer directory is present in the project.
    /// </summary>
    void CheckEMDirectory()
    {
        string directory = "Assets/BrireLio/EasyMonetizer";
        // The path is relative to the working directory, which in the editor is the project root;
        // the result drives the warning InfoBox on AdvertisementSequence.
        if (Directory.Exists(directory))
        {
            EMNotAvailable = false;
        }
        else
        {
            EMNotAvailable = true;
        }
    }
    #endregion

    #region Logs functionality
    /// <summary>
    /// Determines whether this logs are enabled
    /// </summary>
    public static bool IsLogsEnabled()
    {
        return Instance.EnableLogs;
    }

    /// <summary>
    /// Print the message string.
    /// </summary>
    /// <param name="message">Message.</param>
	public static void ShowMessage(string message)
    {
        // All three helpers log only when EnableLogs is set, and all use Debug.Log, so warnings
        // and errors show as plain messages.
        if (IsLogsEnabled())
        {
            Debug.Log("GameDevKit: " + message);
        }
    }

    /// <summary>
    /// Print the warning string.
    /// </summary>
    /// <param name="message">Message.</param>
    public static void ShowWarning(string message)
    {
        if (IsLogsEnabled())
        {
            Debug.Log("GameDevKit: " + message);
        }
    }

    /// <summary>
    /// Print the error string.
    /// </summary>
    /// <param name="message">Message.</param>
    public static void ShowError(string message)
    {
        if (IsLogsEnabled())
        {
            Debug.Log("GameDevKit: " + message);
        }
    }
    #endregion
}
