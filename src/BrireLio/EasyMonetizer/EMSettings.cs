/*
 * Stores the EasyMonetizer configuration as a Unity ScriptableObject: which analytics and ad
 * networks are ticked, per-store ad network IDs, banner layout, test and log flags, and four
 * ordered lists of primary/secondary network pairs for banner, interstitial, rewarded and native
 * ads. Odin Inspector attributes lay these fields out in the editor, and two private flags
 * (EnableSave, CanGetIDs) decide which buttons are shown or enabled. At runtime, static methods
 * read and change the settings through a lazily cached Instance, which is loaded from Resources or
 * created empty if no asset is found. The Fetch methods pick the Amazon or Google Play ID set for
 * each network by checking the device model string.
 */
using Sirenix.OdinInspector;
using UnityEngine;
using System;
using System.Collections.Generic;

namespace BrireLio.EasyMonetizer
{
    /// <summary>
    /// HideMonoScript hides the script reference field that the inspector would otherwise draw
    /// above the settings.
    /// </summary>
    [HideMonoScriptAttribute]
    public class EMSettings : ScriptableObject
    {
        /// <summary>
        /// Raw per-store ID bundles, hidden from the inspector. SetupAdNetworkIDs reads them
        /// through Instance and builds the per-network ID objects declared below, one object per
        /// store.
        /// </summary>
        [UnityEngine.HideInInspector]
        public AdIds GooglePlayStoreIds = new AdIds();
        [UnityEngine.HideInInspector]
        public AdIds AmazonStoreIds = new AdIds();
        [UnityEngine.HideInInspector]
        public AdIds AppleStoreIds = new AdIds();

        /// <summary>
        /// Asset name that Instance appends to the BrireLio/EasyMonetizer folder when it calls
        /// Resources.Load.
        /// </summary>
        private const string EMSettingsAssetName = "EMSettings";
        /// <summary>
        /// Resources.Load paths are relative to a Resources folder, so the part after Resources
        /// here matches the path Instance loads from.
        /// </summary>
        private const string EMSettingsPath = "Resources/BrireLio/EasyMonetizer";
        private const string EMSettingsAssetExtension = ".asset";

        /// <summary>
        /// Global Settings for EasyMonetizer Plugin
        /// </summary>
        [OnValueChanged("TogglePluginState", false)]
        [BoxGroup("General/GLOBAL SETTINGS/Toggle", false, false, 0)]
        [VerticalGroup("General", 0, PaddingBottom = 3f)]
        [BoxGroup("General/GLOBAL SETTINGS", true, false, 0)]
        public bool EnablePlugin = false;

        /// <summary>
        /// ValidateSignature sets this every time the signature field is validated; it is true only
        /// when the signature passes. The GetAdNetworkIDs and Sync Network Data buttons read it
        /// through EnableIf. It is private and not marked for serialization, so Unity does not save
        /// it with the asset.
        /// </summary>
        bool CanGetIDs = false;
        /// <summary>
        /// Unsaved-change flag. EnableSaveButton sets it when any analytics, ad network or
        /// cross-promo checkbox changes, and either Save button clears it. While it is true, the
        /// red Save button replaces the green one and GetAdNetworkIDs is disabled.
        /// </summary>
        bool EnableSave = false;

        [BoxGroup("Application/APPLICATION SETTINGS/Brand", false, false, 0)]
        public BrandNames Brand;
        /// <summary>
        /// Display-only field. InitializeGDK overwrites it with Application.identifier on every
        /// inspector draw, so a value typed here does not persist.
        /// </summary>
        [BoxGroup("Application/APPLICATION SETTINGS/Bundle", false, false, 0)]
        [DisplayAsString()]
        public string BundleIdentifier;


        /// <summary>
        /// Ad analytics settings for EasyMonetizer
        /// </summary>
        [BoxGroup("Application/APPLICATION SETTINGS/Logs", false, false, 0)]

        public bool ShowLogs = false;
        /// <summary>
        /// Each checkbox in the analytics, ad network and cross-promo blocks calls EnableSaveButton
        /// when its value changes, which marks the settings as having unsaved changes.
        /// </summary>
        [OnValueChanged("EnableSaveButton", false)]
        [BoxGroup("Application/APPLICATION SETTINGS/Choose Analytics/UnityAnalytics", false, false, 0)]
        [BoxGroup("Application/APPLICATION SETTINGS/Choose Analytics", true, false, 0)]
        public bool UnityAnalytics = false;
        [OnValueChanged("EnableSaveButton", false)]
        [BoxGroup("Application/APPLICATION SETTINGS/Choose Analytics/GameAnalytics", false, false, 0)]
        [BoxGroup("Application/APPLICATION SETTINGS/Choose Analytics", true, false, 0)]
        public bool GameAnalytics = false;

        /// <summary>
        /// Ad Network settings for EasyMonetizer.
        /// Select and enable your desired ad networks from the below list.
        /// </summary>
        [OnValueChanged("EnableSaveButton", false)]
        [BoxGroup("Application/APPLICATION SETTINGS/Choose Ad Networks/AdMob", false, false, 0)]
        [BoxGroup("Application/APPLICATION SETTINGS/Choose Ad Networks", true, false, 0)]
        public bool AdMob = false;
        [OnValueChanged("EnableSaveButton", false)]
        [BoxGroup("Application/APPLICATION SETTINGS/Choose Ad Networks/AdColony", false, false, 0)]
        public bool AdColony = false;
        [OnValueChanged("EnableSaveButton", false)]
        [BoxGroup("Application/APPLICATION SETTINGS/Choose Ad Networks/AppLovin", false, false, 0)]
        public bool AppLovin = false;
        [OnValueChanged("EnableSaveButton", false)]
        [BoxGroup("Application/APPLICATION SETTINGS/Choose Ad Networks/FacebookAds", false, false, 0)]
        public bool FacebookAds = false;
        [OnValueChanged("EnableSaveButton", false)]
        [BoxGroup("Application/APPLICATION SETTINGS/Choose Ad Networks/Leadbolt", false, false, 0)]
        public bool Leadbolt = false;
        [OnValueChanged("EnableSaveButton", false)]
        [BoxGroup("Application/APPLICATION SETTINGS/Choose Ad Networks/UnityAds", false, false, 0)]
        public bool UnityAds = false;
        [OnValueChanged("EnableSaveButton", false)]
        [BoxGroup("Application/APPLICATION SETTINGS/Choose Ad Networks/Vungle", false, false, 0)]
        public bool Vungle = false;

        /// <summary>
        /// Cross promotion networks are used to display banner and interstitial ads for host brand
        /// </summary>
        [OnValueChanged("EnableSaveButton", false)]
        [BoxGroup("Application/APPLICATION SETTINGS/Choose CrossPromo Networks/HeyZap", false, false, 0)]
        [BoxGroup("Application/APPLICATION SETTINGS/Choose CrossPromo Networks", true, false, 0)]
        public bool Heyzap = false;
        [OnValueChanged("EnableSaveButton", false)]
        [BoxGroup("Application/APPLICATION SETTINGS/Choose CrossPromo Networks/RavenAds", false, false, 0)]
        public bool RavenAds = false;

        /// <summary>
        /// The third InfoBox argument names the member that controls visibility, so the message
        /// appears only while TestMode is true. At runtime IsTestModeEnabled reads this field and
        /// SetTestMode changes it.
        /// </summary>
        [Sirenix.OdinInspector.InfoBox("Enabled test mode for AdMob, AdColony, Facebook Audience Network, Unity Ads and Vungle. For rest of the networks please proceed with caution while testing them.", InfoMessageType.Info, "TestMode")]
        [BoxGroup("Settings/AD NETWORK SEQUENCES", true, false, 0)]
        [BoxGroup("Settings/AD NETWORK SEQUENCES/Test", false, false, 0)]
        [VerticalGroup("Settings", 0, PaddingBottom = 5f)]
        public bool TestMode = false;

        /// <summary>
        /// Ordered rows of primary/secondary network pairs, one list per ad format. InitializeGDK
        /// rewrites each row's Index to match its list position whenever the inspector draws. The
        /// Override methods append rows at runtime with whatever index the caller passes.
        /// </summary>
        [FoldoutGroup("Settings/AD NETWORK SEQUENCES/BANNER ADS", 0)]
        [TableList(ShowIndexLabels = false, DrawScrollView = false)]
        public List<BannerAdSequence> BannerAdSequences = new List<BannerAdSequence>();
        [FoldoutGroup("Settings/AD NETWORK SEQUENCES/INTERSTITIAL ADS", 0)]
        [TableList(ShowIndexLabels = false, DrawScrollView = false)]
        public List<InterstitialAdSequence> InterstitialAdSequences = new List<InterstitialAdSequence>();
        [FoldoutGroup("Settings/AD NETWORK SEQUENCES/REWARDED ADS", 0)]
        [TableList(ShowIndexLabels = false, DrawScrollView = false)]
        public List<RewardedAdSequence> RewardedAdSequences = new List<RewardedAdSequence>();
        [FoldoutGroup("Settings/AD NETWORK SEQUENCES/NATIVE ADS", 0)]
        [TableList(ShowIndexLabels = false, DrawScrollView = false)]
        public List<NativeAdSequence> NativeAdSequences = new List<NativeAdSequence>();

        /// <summary>
        /// FetchBannerSize returns this value and FetchBannerPosition returns the next field;
        /// neither is read anywhere else in this class.
        /// </summary>
        [FoldoutGroup("Settings/AD NETWORK SEQUENCES/BANNER ADS", 0)]
        [BoxGroup("Settings/AD NETWORK SEQUENCES/BANNER ADS/BannerSettings", false, false, 0)]
        public BannerSizes BannerSize;
        [BoxGroup("Settings/AD NETWORK SEQUENCES/BANNER ADS/BannerSettings", false, false, 0)]
        public BannerPositions BannerPosition;

        /// <summary>
        /// Ad Networks IDs specified by plugin user
        /// </summary>
        #region AdMob
        [EnableIf("AdMob")]
        [FoldoutGroup("AdNetwordIDs/AD NETWORK IDS/ADMOB", 0)]
        [BoxGroup("AdNetwordIDs/AD NETWORK IDS/ADMOB/Google Play", true, false, 0)]
        [LabelText("Google Play IDs")]
        [VerticalGroup("AdNetwordIDs", 0, PaddingBottom = 5f)]
        [FoldoutGroup("AdNetwordIDs/AD NETWORK IDS", 0)]
        public AdMobIDs AdMobGooglePlay;

        /// <summary>
        /// EnableIf links each ID block to its network checkbox, so these fields stay greyed out
        /// unless AdMob is ticked. Every network block below follows the same pattern with its own
        /// checkbox.
        /// </summary>
        [EnableIf("AdMob")]
        [BoxGroup("AdNetwordIDs/AD NETWORK IDS/ADMOB/Amazon Store", true, false, 0)]
        [LabelText("Amazon Store IDs")]
        public AdMobIDs AdMobAmazonStore;

        [EnableIf("AdMob")]
        [BoxGroup("AdNetwordIDs/AD NETWORK IDS/ADMOB/Apple Store", true, false, 0)]
        [LabelText("Apple Store IDs")]
        public AdMobIDs AdMobAppleStore;
        #endregion

        #region AdColony
        [EnableIf("AdColony")]
        [FoldoutGroup("AdNetwordIDs/AD NETWORK IDS/ADCOLONY", 0)]
        [BoxGroup("AdNetwordIDs/AD NETWORK IDS/ADCOLONY/Google Play", true, false, 0)]
        [LabelText("Google Play IDs")]
        [VerticalGroup("AdNetwordIDs", 0, PaddingBottom = 5f)]
        [FoldoutGroup("AdNetwordIDs/AD NETWORK IDS", 0)]
        public AdColonyIDs AdColonyGooglePlay;

        [EnableIf("AdColony")]
        [BoxGroup("AdNetwordIDs/AD NETWORK IDS/ADCOLONY/Amazon Store", true, false, 0)]
        [LabelText("Amazon Store IDs")]
        public AdColonyIDs AdColonyAmazonStore;

        [EnableIf("AdColony")]
        [BoxGroup("AdNetwordIDs/AD NETWORK IDS/ADCOLONY/Apple Store", true, false, 0)]
        [LabelText("Apple Store IDs")]
        public AdColonyIDs AdColonyAppleStore;
        #endregion

        #region AppLovin
        [EnableIf("AppLovin")]
        [FoldoutGroup("AdNetwordIDs/AD NETWORK IDS/APPLOVIN", 0)]
        [BoxGroup("AdNetwordIDs/AD NETWORK IDS/APPLOVIN/Google Play", true, false, 0)]
        [LabelText("Google Play IDs")]
        [VerticalGroup("AdNetwordIDs", 0, PaddingBottom = 5f)]
        [FoldoutGroup("AdNetwordIDs/AD NETWORK IDS", 0)]
        public AppLovinIDs AppLovinGooglePlay;

        [EnableIf("AppLovin")]
        [BoxGroup("AdNetwordIDs/AD NETWORK IDS/APPLOVIN/Amazon Store", true, false, 0)]
        [LabelText("Amazon Store IDs")]
        public AppLovinIDs AppLovinAmazonStore;

        [EnableIf("AppLovin")]
        [BoxGroup("AdNetwordIDs/AD NETWORK IDS/APPLOVIN/Apple Store", true, false, 0)]
        [LabelText("Apple Store IDs")]
        public AppLovinIDs AppLovinAppleStore;
        #endregion

        #region FacebookAds
        [EnableIf("FacebookAds")]
        [FoldoutGroup("AdNetwordIDs/AD NETWORK IDS/FACEBOOK ADS", 0)]
        [BoxGroup("AdNetwordIDs/AD NETWORK IDS/FACEBOOK ADS/Google Play", true, false, 0)]
        [LabelText("Google Play IDs")]
        [VerticalGroup("AdNetwordIDs", 0, PaddingBottom = 5f)]
        [FoldoutGroup("AdNetwordIDs/AD NETWORK IDS", 0)]
        public FacebookIDs FacebookAdsGooglePlay;

        [EnableIf("FacebookAds")]
        [BoxGroup("AdNetwordIDs/AD NETWORK IDS/FACEBOOK ADS/Amazon Store", true, false, 0)]
        [LabelText("Amazon Store IDs")]
        public FacebookIDs FacebookAdsAmazonStore;

        [EnableIf("FacebookAds")]
        [BoxGroup("AdNetwordIDs/AD NETWORK IDS/FACEBOOK ADS/Apple Store", true, false, 0)]
        [LabelText("Apple Store IDs")]
        public FacebookIDs FacebookAdsAppleStore;
        #endregion

        #region Heyzap
        [EnableIf("Heyzap")]
        [FoldoutGroup("AdNetwordIDs/AD NETWORK IDS/HEYZAP", 0)]
        [BoxGroup("AdNetwordIDs/AD NETWORK IDS/HEYZAP/Google Play", true, false, 0)]
        [LabelText("Google Play IDs")]
        [VerticalGroup("AdNetwordIDs", 0, PaddingBottom = 5f)]
        [FoldoutGroup("AdNetwordIDs/AD NETWORK IDS", 0)]
        public HeyzapIDs HeyzapGooglePlay;

        [EnableIf("Heyzap")]
        [BoxGroup("AdNetwordIDs/AD NETWORK IDS/HEYZAP/Amazon Store", true, false, 0)]
        [LabelText("Amazon Store IDs")]
        public HeyzapIDs HeyzapAmazonStore;

        [EnableIf("Heyzap")]
        [BoxGroup("AdNetwordIDs/AD NETWORK IDS/HEYZAP/Apple Store", true, false, 0)]
        [LabelText("Apple Store IDs")]
        public HeyzapIDs HeyzapAppleStore;
        #endregion

        #region Leadbolt
        [EnableIf("Leadbolt")]
        [FoldoutGroup("AdNetwordIDs/AD NETWORK IDS/LEADBOLT", 0)]
        [BoxGroup("AdNetwordIDs/AD NETWORK IDS/LEADBOLT/Google Play", true, false, 0)]
        [LabelText("Google Play IDs")]
        [VerticalGroup("AdNetwordIDs", 0, PaddingBottom = 5f)]
        [FoldoutGroup("AdNetwordIDs/AD NETWORK IDS", 0)]
        public LeadboltIDs LeadboltGooglePlay;

        [EnableIf("Leadbolt")]
        [BoxGroup("AdNetwordIDs/AD NETWORK IDS/LEADBOLT/Amazon Store", true, false, 0)]
        [LabelText("Amazon Store IDs")]
        public LeadboltIDs LeadboltAmazonStore;

        [EnableIf("Leadbolt")]
        [BoxGroup("AdNetwordIDs/AD NETWORK IDS/LEADBOLT/Apple Store", true, false, 0)]
        [LabelText("Apple Store IDs")]
        public LeadboltIDs LeadboltAppleStore;
        #endregion

        #region RavenAds
        /// <summary>
        /// RavenAds has no per-store IDs here, only this icon position, which GetRavenIconPosition
        /// returns. ResetAdNetworkIDs leaves this field unchanged.
        /// </summary>
        [EnableIf("RavenAds")]
        [FoldoutGroup("AdNetwordIDs/AD NETWORK IDS/RAVENADS", 0)]
        [BoxGroup("AdNetwordIDs/AD NETWORK IDS/RAVENADS/Icon Ad Settings", true, false, 0)]
        [LabelText("Icon Position")]
        [VerticalGroup("AdNetwordIDs", 0, PaddingBottom = 5f)]
        [FoldoutGroup("AdNetwordIDs/AD NETWORK IDS", 0)]
        public IconPosition IconAdPosition;
        #endregion

        #region UnityAds
        [EnableIf("UnityAds")]
        [FoldoutGroup("AdNetwordIDs/AD NETWORK IDS/UNITYADS", 0)]
        [BoxGroup("AdNetwordIDs/AD NETWORK IDS/UNITYADS/Google Play", true, false, 0)]
        [LabelText("Google Play IDs")]
        [VerticalGroup("AdNetwordIDs", 0, PaddingBottom = 5f)]
        [FoldoutGroup("AdNetwordIDs/AD NETWORK IDS", 0)]
        public UnityAdsIDs UnityAdsGooglePlay;

        [EnableIf("UnityAds")]
        [BoxGroup("AdNetwordIDs/AD NETWORK IDS/UNITYADS/Amazon Store", true, false, 0)]
        [LabelText("Amazon Store IDs")]
        public UnityAdsIDs UnityAdsAmazonStore;

        [EnableIf("UnityAds")]
        [BoxGroup("AdNetwordIDs/AD NETWORK IDS/UNITYADS/Apple Store", true, false, 0)]
        [LabelText("Apple Store IDs")]
        public UnityAdsIDs UnityAdsAppleStore;

        #endregion

        #region Vungle
        [EnableIf("Vungle")]
        [FoldoutGroup("AdNetwordIDs/AD NETWORK IDS/VUNGLE", 0)]
        [BoxGroup("AdNetwordIDs/AD NETWORK IDS/VUNGLE/Google Play", true, false, 0)]
        [LabelText("Google Play IDs")]
        [VerticalGroup("AdNetwordIDs", 0, PaddingBottom = 5f)]
        [FoldoutGroup("AdNetwordIDs/AD NETWORK IDS", 0)]
        public VungleIDs VungleGooglePlay;

        [EnableIf("Vungle")]
        [BoxGroup("AdNetwordIDs/AD NETWORK IDS/VUNGLE/Amazon Store", true, false, 0)]
        [LabelText("Amazon Store IDs")]
        public VungleIDs VungleAmazonStore;

        [EnableIf("Vungle")]
        [BoxGroup("AdNetwordIDs/AD NETWORK IDS/VUNGLE/Apple Store", true, false, 0)]
        [LabelText("Apple Store IDs")]
        public VungleIDs VungleAppleStore;
        #endregion

        #region Instance Settings
        /// <summary>
        /// Static cache shared by every public static method. After it is set it is reused until
        /// static state is cleared, for example by a domain reload.
        /// </summary>
        private static EMSettings instance;

        /// <summary>
        /// Private accessor behind all of the public static API, so the first static call in a
        /// session triggers the load below.
        /// </summary>
        static EMSettings Instance
        {
            get
            {
                // Unity's overloaded == also treats a destroyed object as null, so a destroyed
                // cached instance is reloaded here instead of being reused.
                if(instance == null)
                {
                    // Resources.Load returns null when nothing exists at this path, and the as
                    // cast gives null if the asset found there is not an EMSettings.
                    instance = Resources.Load("BrireLio/EasyMonetizer/" + EMSettingsAssetName) as EMSettings;
                    if(instance== null)
                    {
                        // Fallback instance holding only field defaults: plugin off, no networks
                        // ticked, empty sequence lists and null ID objects. It is not written to
                        // disk, so changes made to it last only while it stays cached.
                        instance = ScriptableObject.CreateInstance<EMSettings>();
                    }
                }
                return instance;
            }
        }
        #endregion
        #region Methods
        #region UserSignature
        /// <summary>
        /// ValidateSignature validates this field and sets CanGetIDs as a side effect, so the
        /// enabled state of the two ID buttons follows whether this field is currently valid.
        /// </summary>
        [BoxGroup("Application/APPLICATION SETTINGS/Signature", false, false, 0)]
        [ValidateInput("ValidateSignature", "Please provide your user signature !", InfoMessageType.Error)]
        [VerticalGroup("Application", 0, PaddingBottom = 3f)]
        [BoxGroup("Application/APPLICATION SETTINGS", true, false, 0)]
        public string UserSignature = string.Empty;
        #endregion
        //Ad Network Methods
        #region Ad Networks
        [HorizontalGroup("Application/APPLICATION SETTINGS/Buttons", 0f, 0, 0, 0, PaddingRight = 2f)]
        [ResponsiveButtonGroup("Application/APPLICATION SETTINGS/Buttons/Settings/ButtonGroup1")]
        [ButtonAttribute(Sirenix.OdinInspector.ButtonSizes.Large)]
        [BoxGroup("Application/APPLICATION SETTINGS/Buttons/Settings", false, false, 0)]
        [GUIColor(0, 1, 0, 1)]
        [DisableIf("EnableSave")]
        [EnableIf("CanGetIDs")]
        void GetAdNetworkIDs()
        {

        }

        /// <summary>
        /// Enabled only while CanGetIDs is true. Unlike GetAdNetworkIDs, this button carries no
        /// DisableIf, so unsaved changes do not disable it.
        /// </summary>
        [ButtonAttribute("Sync Network Data", Sirenix.OdinInspector.ButtonSizes.Large)]
        [ResponsiveButtonGroup("Application/APPLICATION SETTINGS/Buttons/Settings/ButtonGroup1")]
        [GUIColor(0, 0.8f, 1, 1)]
        [EnableIf("CanGetIDs")]
        void SyncNetworkData()
        {
        }

        /// <summary>
        /// The two Save buttons share one slot. HideIf and ShowIf on EnableSave show this green
        /// button when there are no unsaved changes and the red one below when there are, so
        /// exactly one of them is visible at a time.
        /// </summary>
        [ResponsiveButtonGroup("Application/APPLICATION SETTINGS/Buttons/Settings/ButtonGroup2")]
        [ButtonAttribute("Save", Sirenix.OdinInspector.ButtonSizes.Medium)]
        [HideIf("EnableSave", true)]
        [GUIColor(0, 1, 0, 1)]
        void SaveButton1()
        {
            // Clearing the flag switches the slot back to the green button and removes the
            // DisableIf block on GetAdNetworkIDs.
            EnableSave = false;
        }

        [ResponsiveButtonGroup("Application/APPLICATION SETTINGS/Buttons/Settings/ButtonGroup2")]
        [ButtonAttribute("Save", Sirenix.OdinInspector.ButtonSizes.Medium)]
        [ShowIf("EnableSave", true)]
        [GUIColor(1, 0, 0, 1)]
        void SaveButton2()
        {
            EnableSave = false;
        }

        [ResponsiveButtonGroup("Application/APPLICATION SETTINGS/Buttons/Settings/ButtonGroup2")]
        [ButtonAttribute("Reset", Sirenix.OdinInspector.ButtonSizes.Medium)]
        [GUIColor(1, 0, 0, 1)]
        void ResetEM()
        {
        }
        #endregion

        #region Init Methods
        /// <summary>
        /// OnInspectorGUI makes Odin call this method during each inspector draw of the asset, so
        /// it runs over and over while the settings are being viewed. It is not called from the
        /// runtime API in this class.
        /// </summary>
        [OnInspectorGUI]
        void InitializeGDK()
        {
            // Application.identifier is the bundle or package ID set in the player settings.
            this.BundleIdentifier = Application.identifier;

            // Each row's Index is renumbered to its list position. Example: if the middle row of
            // three is deleted in the table, the remaining rows hold Index 0 and 2; after the next
            // draw they hold 0 and 1. An empty list is left unchanged.
            if (this.BannerAdSequences.Count > 0)
            {
                for (int i = 0; i < this.BannerAdSequences.Count; i++)
                {
                    // The row is read, changed, then written back to the list. If the sequence
                    // type is a struct, the indexer returns a copy, and without the write-back the
                    // new Index would be lost.
                    BannerAdSequence advertSequence = this.BannerAdSequences[i];
                    advertSequence.Index = i;
                    this.BannerAdSequences[i] = advertSequence;
                }
            }
            // Same renumbering for the interstitial list, then the rewarded and native lists in
            // turn.
            if (this.InterstitialAdSequences.Count > 0)
            {
                for (int i = 0; i < this.InterstitialAdSequences.Count; i++)
                {
                    InterstitialAdSequence advertSequence = this.InterstitialAdSequences[i];
                    advertSequence.Index = i;
                    this.InterstitialAdSequences[i] = advertSequence;
                }
            }
            if (this.RewardedAdSequences.Count > 0)
            {
                for (int i = 0; i < this.RewardedAdSequences.Count; i++)
                {
                    RewardedAdSequence advertSequence = this.RewardedAdSequences[i];
                    advertSequence.Index = i;
                    this.RewardedAdSequences[i] = advertSequence;
                }
            }
            if (this.NativeAdSequences.Count > 0)
            {
                for (int i = 0; i < this.NativeAdSequences.Count; i++)
                {
                    NativeAdSequence advertSequence = this.NativeAdSequences[i];
                    advertSequence.Index = i;
                    this.NativeAdSequences[i] = advertSequence;
                }
            }
        }
        #endregion
        #region Validate Signature
        /// <summary>
        /// Odin ValidateInput callback: returning false with errorMessage set shows an error box
        /// under the field. Empty input gets the request message. Otherwise the length must be
        /// between 35 and 55 characters inclusive: 34 or 56 characters fail, while 35 or 55 pass.
        /// Every path also updates CanGetIDs.
        /// </summary>
        bool ValidateSignature(string signature, ref string errorMessage)
        {
            if (signature == string.Empty)
            {
                errorMessage = ("Please provide your user signature !");
                this.CanGetIDs = false;
                return false;
            }
            else if (UserSignature.Length < 35 || UserSignature.Length > 55)
            {
                errorMessage = ("Please provide a valid user signature !");
                this.CanGetIDs = false;
                return false;
            }
            else
            {
                // Only this branch sets CanGetIDs to true, which is what enables the ID buttons.
                this.CanGetIDs = true;
                return true;
            }
        }
        #endregion
        /// <summary>
        /// This only sets the flag. Ticking a box and then unticking it back to its old value still
        /// leaves the settings marked as unsaved.
        /// </summary>
        void EnableSaveButton()
        {
            this.EnableSave = true;
        }
        #region ToggleMethods
        public static void ToggleUnityAnalytics(bool state)
        {
        }

        public static void ToggleGameAnalytics(bool state)
        {
        }

        public static void ToggleAdMob(bool state)
        {
        }

        public static void ToggleAdColony(bool state)
        {
        }

        public static void ToggleAppLovin(bool state)
        {
        }

        public static void ToggleFacebookAds(bool state)
        {
        }

        public static void ToggleHeyzap(bool state)
        {
        }

        public static void ToggleLeadbolt(bool state)
        {
        }

        public static void ToggleRavenAds(bool state)
        {
        }

        public static void ToggleUnityAds(bool state)
        {
        }

        public static void ToggleVungle(bool state)
        {
        }
        /// <summary>
        /// Passes state to the nine ad and cross-promo network toggles in the listed order.
        /// ToggleUnityAnalytics and ToggleGameAnalytics are not called here.
        /// </summary>
        public static void ToggleCompletePlugin(bool state)
        {
            ToggleAdMob(state);
            ToggleAdColony(state);
            ToggleAppLovin(state);
            ToggleHeyzap(state);
            ToggleFacebookAds(state);
            ToggleLeadbolt(state);
            ToggleRavenAds(state);
            ToggleUnityAds(state);
            ToggleVungle(state);
        }
        #endregion
        #endregion

        #region API
        public static bool IsAmazonDevice()
        {
            // SystemInfo.deviceModel is the model string the platform reports, and string.Contains
            // is case-sensitive. Only these two spellings match: a model string of "Amazon XYZ"
            // returns true, while "AMAZON XYZ" returns false. The check runs again on every Fetch
            // call because the result is not cached.
            if (SystemInfo.deviceModel.Contains("Amazon") || SystemInfo.deviceModel.Contains("amazon"))
            {
                return true;
            }
            return false;
        }

        #region BrandSettings
        //Ge the user applied signature
        public static string GetUserSignature()
        {
            // Like every static getter here, this goes through Instance. If no asset was found, it
            // returns the default empty string.
            return Instance.UserSignature;
        }
        //Get the project brand
        public static BrandNames GetProjectBrand()
        {
            return Instance.Brand;
        }
        //Get the raven icon ad position
        public static IconPosition GetRavenIconPosition()
        {
            return Instance.IconAdPosition;
        }
        #endregion

        #region InterstitialBannerSettings
        //Fetch Banner Sizes
        public static BannerSizes FetchBannerSize()
        {
            return Instance.BannerSize;
        }

        //Fetch Banner Position
        public static BannerPositions FetchBannerPosition()
        {
            return Instance.BannerPosition;
        }
        #endregion

        #region FetchNetworkIDs, Development time validation

        //Fetch AdMob IDs
        public static AdMobIDs FetchAdMobIDs()
        {
            // Store choice: Amazon devices get the Amazon Store set and every other device gets
            // the Google Play set. No Fetch method reads the Apple Store fields. These ID types
            // are reference types, so the caller receives the stored object itself. The result is
            // null after ResetAdNetworkIDs or on a fallback instance.
            if (IsAmazonDevice())
            {
                return Instance.AdMobAmazonStore;
            }
            else
            {
                return Instance.AdMobGooglePlay;
            }
        }

        //Fetch AdColony IDs
        public static AdColonyIDs FetchAdColonyIDs()
        {
            // Same Amazon or Google Play choice as FetchAdMobIDs, applied to the AdColony fields.
            if (IsAmazonDevice())
            {
                return Instance.AdColonyAmazonStore;
            }
            else
            {
                return Instance.AdColonyGooglePlay;
            }
        }

        //Fetch Applovin IDs
        public static AppLovinIDs FetchAppLovinIDs()
        {
            if (IsAmazonDevice())
            {
                return Instance.AppLovinAmazonStore;
            }
            else
            {
                return Instance.AppLovinGooglePlay;
            }
        }


        //Fetch Facebook Audience Network IDs
        public static FacebookIDs FetchFacebookAdsIDs()
        {
            if (IsAmazonDevice())
            {
                return Instance.FacebookAdsAmazonStore;
            }
            else
            {
                return Instance.FacebookAdsGooglePlay;
            }
        }

        //Fetch Heyzap IDs
        public static HeyzapIDs FetchHeyzapIDs()
        {
            if (IsAmazonDevice())
            {
                return Instance.HeyzapAmazonStore;
            }
            else
            {
                return Instance.HeyzapGooglePlay;
            }
        }

        //Fetch Leadbolt IDs
        public static LeadboltIDs FetchLeadboltIDs()
        {
            // Same store choice, applied to the Leadbolt fields.
            if (IsAmazonDevice())
            {
                return Instance.LeadboltAmazonStore;
            }
            else
            {
                return Instance.LeadboltGooglePlay;
            }
        }

        //Fetch Unity Ads IDs
        public static UnityAdsIDs FetchUnityAdsIDs()
        {
            if (IsAmazonDevice())
            {
                return Instance.UnityAdsAmazonStore;
            }
            else
            {
                return Instance.UnityAdsGooglePlay;
            }
        }

        //Fetch Vungle IDs
        public static VungleIDs FetchVungleIDs()
        {
            // Same store choice, applied to the Vungle fields.
            if (IsAmazonDevice())
            {
                return Instance.VungleAmazonStore;
            }
            else
            {
                return Instance.VungleGooglePlay;
            }
        }
        #endregion

        //Library debug logs
        public static bool IsShowLogsEnabled()
        {
            // Reads the ShowLogs checkbox from the cached settings; false on a fallback instance.
            return Instance.ShowLogs;
        }
        //Check for test mode
        public static bool IsTestModeEnabled()
        {
            return Instance.TestMode;
        }

        //Set test mode
        public static void SetTestMode(bool test)
        {
            // Writes to the shared cached object, so later IsTestModeEnabled calls anywhere return
            // the new value. When the instance was loaded from the asset, the change is made on
            // that loaded object.
            Instance.TestMode = test;
        }

        //Ad Sequencing and settings methods

        //Reset Sequences
        public static void ResetNetworkSequences()
        {
            // Clear empties each list and TrimExcess then releases its spare capacity. Afterwards
            // all four Get...SequencesLength methods return 0, and every indexed getter throws
            // until rows are added again.
            Instance.BannerAdSequences.Clear();
            Instance.BannerAdSequences.TrimExcess();
            Instance.InterstitialAdSequences.Clear();
            Instance.InterstitialAdSequences.TrimExcess();
            Instance.RewardedAdSequences.Clear();
            Instance.RewardedAdSequences.TrimExcess();
            Instance.NativeAdSequences.Clear();
            Instance.NativeAdSequences.TrimExcess();
        }

        //Secondary Sequence
        public static void OverridBannerNetworkSequence(bool alt, int index, int primary, int secondary)
        {
            // Appends a new row instead of replacing one. The index argument is stored as given
            // and is not compared with the row's list position. The ints are cast to the enum
            // without a range check, so an integer with no matching member is kept as is. Example:
            // after ResetNetworkSequences, two calls with index 0 and then 1 give a two-row list.
            BannerAdSequence sequence = new BannerAdSequence
            {
                Alt = alt,
                Index = index,
                PrimaryNetwork = (BannerAdSequence.AdvertType)primary,
                SecondaryNetwork = (BannerAdSequence.AdvertType)secondary,
            };
            // The getters below locate rows by list position, not by the Index field, so rows are
            // read back in the order they were added.
            Instance.BannerAdSequences.Add(sequence);
        }

        public static void OverrideInterstitialNetworkSequence(bool alt, int index, int primary, int secondary)
        {
            // Same append behaviour as the banner override, applied to the interstitial list.
            InterstitialAdSequence sequence = new InterstitialAdSequence
            {
                Alt = alt,
                Index = index,
                PrimaryNetwork = (InterstitialAdSequence.AdvertType)primary,
                SecondaryNetwork = (InterstitialAdSequence.AdvertType)secondary,
            };
            Instance.InterstitialAdSequences.Add(sequence);
        }
        public static void OverrideRewardedVideoNetworkSequence(bool alt, int index, int primary, int secondary)
        {
            RewardedAdSequence sequence = new RewardedAdSequence
            {
                Alt = alt,
                Index = index,
                PrimaryNetwork = (RewardedAdSequence.AdvertType)primary,
                SecondaryNetwork = (RewardedAdSequence.AdvertType)secondary,
            };
            Instance.RewardedAdSequences.Add(sequence);
        }

        public static void OverrideNativeAdNetworkSequence(bool alt, int index, int primary, int secondary)
        {
            NativeAdSequence sequence = new NativeAdSequence
            {
                Alt = alt,
                Index = index,
                PrimaryNetwork = (NativeAdSequence.AdvertType)primary,
                SecondaryNetwork = (NativeAdSequence.AdvertType)secondary,
            };
            Instance.NativeAdSequences.Add(sequence);
        }

        //Get length of ad sequences
        public static int GetBannerSequencesLength()
        {
            // Row count. Valid index arguments for the banner getters below run from 0 to this
            // value minus 1.
            return Instance.BannerAdSequences.Count;
        }

        public static int GetInterstitialSequencesLength()
        {
            return Instance.InterstitialAdSequences.Count;
        }

        public static int GetRewardedVideoSequencesLength()
        {
            return Instance.RewardedAdSequences.Count;
        }

        public static int GetNativeAdSequencesLength()
        {
            return Instance.NativeAdSequences.Count;
        }

        //Get Inverted Status of Ad Networks
        public static bool GetBannerSequenceInvertStatus(int index)
        {
            // List indexing throws ArgumentOutOfRangeException for an index below 0 or not less
            // than the count. Alt is the flag given to the Override call or set in the inspector
            // table.
            return Instance.BannerAdSequences[index].Alt;
        }
        public static bool GetInterstitialSequenceInvertStatus(int index)
        {
            return Instance.InterstitialAdSequences[index].Alt;
        }
        public static bool GetRewardedVideoSequenceInvertStatus(int index)
        {
            return Instance.RewardedAdSequences[index].Alt;
        }
        public static bool GetNativeAdSequenceInvertStatus(int index)
        {
            return Instance.NativeAdSequences[index].Alt;
        }

        /// <summary>
        /// Returns the enum value itself. The Name variants further down return the same value as
        /// text.
        /// </summary>
        public static BannerAdSequence.AdvertType GetPrimaryBannerAdSequence(int index)
        {
            return Instance.BannerAdSequences[index].PrimaryNetwork;
        }

        public static BannerAdSequence.AdvertType GetSecondaryBannerAdSequence(int index)
        {
            return Instance.BannerAdSequences[index].SecondaryNetwork;
        }

        public static InterstitialAdSequence.AdvertType GetPrimaryInterstitialAdSequence(int index)
        {
            return Instance.InterstitialAdSequences[index].PrimaryNetwork;
        }

        public static InterstitialAdSequence.AdvertType GetSecondaryInterstitialAdSequence(int index)
        {
            return Instance.InterstitialAdSequences[index].SecondaryNetwork;
        }

        public static RewardedAdSequence.AdvertType GetPrimaryRewardedVideoAdSequence(int index)
        {
            return Instance.RewardedAdSequences[index].PrimaryNetwork;
        }

        public static RewardedAdSequence.AdvertType GetSecondaryRewardedVideoAdSequence(int index)
        {
            return Instance.RewardedAdSequences[index].SecondaryNetwork;
        }

        public static NativeAdSequence.AdvertType GetPrimaryNativeAdSequence(int index)
        {
            return Instance.NativeAdSequences[index].PrimaryNetwork;
        }

        public static NativeAdSequence.AdvertType GetSecondaryNativeAdequence(int index)
        {
            return Instance.NativeAdSequences[index].SecondaryNetwork;
        }

        public static string GetPrimaryBannerAdSequenceName(int index)
        {
            // Enum ToString returns the member name for a declared value. For an undeclared
            // integer cast in by an Override call, it returns the digits, for example "42".
            BannerAdSequence sequence = Instance.BannerAdSequences[index];
            return sequence.PrimaryNetwork.ToString();
        }

        public static string GetSecondaryBannerAdSequenceName(int index)
        {
            BannerAdSequence sequence = Instance.BannerAdSequences[index];
            return sequence.SecondaryNetwork.ToString();
        }

        public static string GetPrimaryInterstitialAdSequenceName(int index)
        {
            InterstitialAdSequence sequence = Instance.InterstitialAdSequences[index];
            return sequence.PrimaryNetwork.ToString();
        }

        public static string GetSecondaryInterstitialAdSequenceName(int index)
        {
            InterstitialAdSequence sequence = Instance.InterstitialAdSequences[index];
            return sequence.SecondaryNetwork.ToString();
        }

        public static string GetPrimaryRewardedVideoAdSequenceName(int index)
        {
            RewardedAdSequence sequence = Instance.RewardedAdSequences[index];
            return sequence.PrimaryNetwork.ToString();
        }

        public static string GetSecondaryRewardedVideoAdSequenceName(int index)
        {
            RewardedAdSequence sequence = Instance.RewardedAdSequences[index];
            return sequence.SecondaryNetwork.ToString();
        }

        public static string GetPrimaryNativeAdSequenceName(int index)
        {
            NativeAdSequence sequence = Instance.NativeAdSequences[index];
            return sequence.PrimaryNetwork.ToString();
        }

        public static string GetSecondaryNativeAdequenceName(int index)
        {
            NativeAdSequence sequence = Instance.NativeAdSequences[index];
            return sequence.SecondaryNetwork.ToString();
        }
        #endregion
        //AdNetwork Part
        #region AdNetworkIDs
        void FetchAdIDs()
        {

        }

        void SetupAdNetworkIDs()
        {
            // Replaces every network's three per-store ID objects with new ones built from the raw
            // bundles. GooglePlayStoreIds feeds the GooglePlay fields, AmazonStoreIds the Amazon
            // fields and AppleStoreIds the Apple fields. The sources are read through Instance,
            // while the results are stored on this object.
            this.AdMobGooglePlay = new AdMobIDs(Instance.GooglePlayStoreIds.admobAppId,
                       Instance.GooglePlayStoreIds.admobBanner,
                       Instance.GooglePlayStoreIds.admobInterstitial,
                       Instance.GooglePlayStoreIds.admobRewardedVideo,
                       Instance.GooglePlayStoreIds.admobNativeExpress);
            this.AdMobAmazonStore = new AdMobIDs(Instance.AmazonStoreIds.admobAppId,
                      Instance.AmazonStoreIds.admobBanner,
                      Instance.AmazonStoreIds.admobInterstitial,
                      Instance.AmazonStoreIds.admobRewardedVideo,
                      Instance.AmazonStoreIds.admobNativeExpress);
            this.AdMobAppleStore = new AdMobIDs(Instance.AppleStoreIds.admobAppId,
                      Instance.AppleStoreIds.admobBanner,
                      Instance.AppleStoreIds.admobInterstitial,
                      Instance.AppleStoreIds.admobRewardedVideo,
                      Instance.AppleStoreIds.admobNativeExpress);

            // Each AdColony object takes the app ID plus one interstitial zone ID from its store's
            // bundle.
            this.AdColonyGooglePlay = new AdColonyIDs(Instance.GooglePlayStoreIds.adColonyAppId,
                Instance.GooglePlayStoreIds.adColonyInterstitalZoneIDZoneId);

            this.AdColonyAmazonStore = new AdColonyIDs(Instance.AmazonStoreIds.adColonyAppId,
                Instance.AmazonStoreIds.adColonyInterstitalZoneIDZoneId);

            this.AdColonyAppleStore = new AdColonyIDs(Instance.AppleStoreIds.adColonyAppId,
                Instance.AppleStoreIds.adColonyInterstitalZoneIDZoneId);

            // AppLovin, Heyzap, Leadbolt and Unity Ads each take a single value per store: an SDK
            // key, publisher ID, API key or app ID.
            this.AppLovinGooglePlay = new AppLovinIDs(Instance.GooglePlayStoreIds.applovinSDKKey);

            this.AppLovinAmazonStore = new AppLovinIDs(Instance.AmazonStoreIds.applovinSDKKey);

            this.AppLovinAppleStore = new AppLovinIDs(Instance.AppleStoreIds.applovinSDKKey);


            // The Facebook objects take four placement IDs per store: banner, interstitial,
            // rewarded video and native. No app ID is passed.
            this.FacebookAdsGooglePlay = new FacebookIDs(Instance.GooglePlayStoreIds.facebookBanner,
                Instance.GooglePlayStoreIds.facebookInterstitial,
                Instance.GooglePlayStoreIds.facebookRewardedVideo,
                Instance.GooglePlayStoreIds.facebookNativeAd);

            this.FacebookAdsAmazonStore = new FacebookIDs(Instance.AmazonStoreIds.facebookBanner,
                Instance.AmazonStoreIds.facebookInterstitial,
                Instance.AmazonStoreIds.facebookRewardedVideo,
                Instance.AmazonStoreIds.facebookNativeAd);

            this.FacebookAdsAppleStore = new FacebookIDs(Instance.AppleStoreIds.facebookBanner,
                Instance.AppleStoreIds.facebookInterstitial,
                Instance.AppleStoreIds.facebookRewardedVideo,
                Instance.AppleStoreIds.facebookNativeAd);

            this.HeyzapGooglePlay = new HeyzapIDs(Instance.GooglePlayStoreIds.heyzappublisherID);

            this.HeyzapAmazonStore = new HeyzapIDs(Instance.AmazonStoreIds.heyzappublisherID);

            this.HeyzapAppleStore = new HeyzapIDs(Instance.AppleStoreIds.heyzappublisherID);

            this.LeadboltGooglePlay = new LeadboltIDs(Instance.GooglePlayStoreIds.leadboltAPIKey);

            this.LeadboltAmazonStore = new LeadboltIDs(Instance.AmazonStoreIds.leadboltAPIKey);

            this.LeadboltAppleStore = new LeadboltIDs(Instance.AppleStoreIds.leadboltAPIKey);

            this.UnityAdsGooglePlay = new UnityAdsIDs(Instance.GooglePlayStoreIds.unityAdsAppId);

            this.UnityAdsAmazonStore = new UnityAdsIDs(Instance.AmazonStoreIds.unityAdsAppId);

            this.UnityAdsAppleStore = new UnityAdsIDs(Instance.AppleStoreIds.unityAdsAppId);

            // Each Vungle object takes the app ID plus interstitial and rewarded video placement
            // IDs.
            this.VungleGooglePlay = new VungleIDs(Instance.GooglePlayStoreIds.vungleAppId,
                Instance.GooglePlayStoreIds.vungleInterstitialPlacementID,
                Instance.GooglePlayStoreIds.vungleRewardedVideoPlacementID);

            this.VungleAmazonStore = new VungleIDs(Instance.AmazonStoreIds.vungleAppId,
                Instance.AmazonStoreIds.vungleInterstitialPlacementID,
                Instance.AmazonStoreIds.vungleRewardedVideoPlacementID);

            this.VungleAppleStore = new VungleIDs(Instance.AppleStoreIds.vungleAppId,
                Instance.AppleStoreIds.vungleInterstitialPlacementID,
                Instance.AppleStoreIds.vungleRewardedVideoPlacementID);
        }
        #endregion
        void ResetAdNetworkIDs()
        {
            // Nulls all 24 per-store ID fields, three stores for each of eight networks. Until
            // SetupAdNetworkIDs runs again, every Fetch method returns null. IconAdPosition and
            // the three raw AdIds bundles are left unchanged.
            AdMobGooglePlay = null;
            AdMobAmazonStore = null;
            AdMobAppleStore = null;

            AdColonyGooglePlay = null;
            AdColonyAmazonStore = null;
            AdColonyAppleStore = null;

            AppLovinGooglePlay = null;
            AppLovinAmazonStore = null;
            AppLovinAppleStore = null;

            FacebookAdsGooglePlay = null;
            FacebookAdsAmazonStore = null;
            FacebookAdsAppleStore = null;

            HeyzapGooglePlay = null;
            HeyzapAmazonStore = null;
            HeyzapAppleStore = null;

            LeadboltGooglePlay = null;
            LeadboltAmazonStore = null;
            LeadboltAppleStore = null;

            UnityAdsGooglePlay = null;
            UnityAdsAmazonStore = null;
            UnityAdsAppleStore = null;

            VungleGooglePlay = null;
            VungleAmazonStore = null;
            VungleAppleStore = null;
        }
    }
}
