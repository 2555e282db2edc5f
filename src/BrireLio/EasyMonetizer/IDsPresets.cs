/*
 * Serializable data types for ad network configuration. They include a flat record holding every
 * network's IDs for one identifier and platform, smaller per-network ID holders, and four sequence
 * row types that each pair a primary and a secondary network for one ad format. The Odin Inspector
 * attributes only shape how fields appear in the editor: ID fields are read-only with a fixed
 * label width, and sequence rows are laid out as table columns. EasyMonetizer reads the sequence
 * rows through EMSettings and switches on each AdvertType value to reach a network component.
 */
using Sirenix.OdinInspector;

namespace BrireLio.EasyMonetizer
{
    #region AdIds
    /// <summary>
    /// Flat record of plain strings covering every network's IDs for one identifier and platform.
    /// It also holds fields for networks that have no value in any of the AdvertType enums below.
    /// </summary>
    [System.Serializable]
    public class AdIds
    {
        public string identifier;
        public string platform;
        public string admobAppId;
        public string admobBanner;
        public string admobInterstitial;
        public string admobRewardedVideo;
        public string admobNativeExpress;
        public string adColonyAppId;
        public string adColonyInterstitalZoneIDZoneId;
        public string applovinSDKKey;
        public string facebookBanner;
        public string facebookInterstitial;
        public string facebookRewardedVideo;
        public string facebookNativeAd;
        public string heyzappublisherID;
        public string leadboltAPIKey;
        public string unityAdsAppId;
        public string vungleAppId;
        public string vungleInterstitialPlacementID;
        public string vungleRewardedVideoPlacementID;
    }
    #endregion

    #region AdMobIDs
    /// <summary>
    /// ReadOnly only blocks editing in the inspector. The constructor and any script can still
    /// assign these fields.
    /// </summary>
    [System.Serializable]
    public class AdMobIDs
    {
        [ReadOnly, LabelWidth(165)]
        public string AppID;
        [ReadOnly, LabelWidth(165)]
        public string BannerAdUnit;
        [ReadOnly, LabelWidth(165)]
        public string InterstitalAdUnit;
        [ReadOnly, LabelWidth(165)]
        public string RewardedVideoAdUnit;
        [ReadOnly, LabelWidth(165)]
        public string NativeAdvancedAdUnit;

        /// <summary>
        /// Assigns the arguments to the fields in parameter order, without checking them.
        /// </summary>
        public AdMobIDs(string appID, string bannerAdUnit, string interstitalAdUnit, string rewardedVideoAdUnit, string nativeAdvancedAdUnit)
        {
            AppID = appID;
            BannerAdUnit = bannerAdUnit;
            InterstitalAdUnit = interstitalAdUnit;
            RewardedVideoAdUnit = rewardedVideoAdUnit;
            NativeAdvancedAdUnit = nativeAdvancedAdUnit;
        }
    }
    #endregion

    #region AdColonyIDs
    /// <summary>
    /// AdColony appears only in InterstitialAdSequence, so its app ID and one interstitial zone are
    /// all it holds.
    /// </summary>
    [System.Serializable]
    public class AdColonyIDs
    {
        [ReadOnly, LabelWidth(165)]
        public string AppID;
        [ReadOnly, LabelWidth(165)]
        public string InterstitalZoneID;

        public AdColonyIDs(string appid, string interstitialid)
        {
            AppID = appid;
            InterstitalZoneID = interstitialid;
        }
    }
    #endregion

    #region AppLovinIDs
    /// <summary>
    /// No AdvertType value selects this network, so no sequence row can route an ad to it.
    /// </summary>
    [System.Serializable]
    public class AppLovinIDs
    {
        [ReadOnly, LabelWidth(165)]
        public string SDKKey;

        public AppLovinIDs(string sdkKey)
        {
            SDKKey = sdkKey;
        }
    }
    #endregion

    #region FacebookIDs
    /// <summary>
    /// Facebook has no app ID here, just one placement per format. The constructor's parameter
    /// names follow AdMob's wording but fill the Facebook fields in the same order.
    /// </summary>
    [System.Serializable]
    public class FacebookIDs
    {
        [ReadOnly, LabelWidth(165)]
        public string BannerID;
        [ReadOnly, LabelWidth(165)]
        public string InterstitalID;
        [ReadOnly, LabelWidth(165)]
        public string RewardedVideoID;
        [ReadOnly, LabelWidth(165)]
        public string NativeAdID;

        public FacebookIDs(string bannerAdUnit, string interstitalAdUnit, string rewardedVideoAdUnit, string nativeAdvancedAdUnit)
        {
            BannerID = bannerAdUnit;
            InterstitalID = interstitalAdUnit;
            RewardedVideoID = rewardedVideoAdUnit;
            NativeAdID = nativeAdvancedAdUnit;
        }
    }
    #endregion

    #region HeyzapIDs
    /// <summary>
    /// Like AppLovinIDs, this network has no AdvertType value in any sequence table.
    /// </summary>
    [System.Serializable]
    public class HeyzapIDs
    {
        [ReadOnly, LabelWidth(165)]
        public string PublisherID;

        public HeyzapIDs(string pubId)
        {
            PublisherID = pubId;
        }
    }
    #endregion

    #region LeadboltIDs
    /// <summary>
    /// Also absent from every AdvertType enum below.
    /// </summary>
    [System.Serializable]
    public class LeadboltIDs
    {
        [ReadOnly, LabelWidth(165)]
        public string APIKey;

        public LeadboltIDs(string apiKey)
        {
            APIKey = apiKey;
        }
    }
    #endregion

    #region UnityAdsIDs
    /// <summary>
    /// A single app ID covers every format that Unity Ads serves in the enums below: banner,
    /// interstitial and rewarded video.
    /// </summary>
    [System.Serializable]
    public class UnityAdsIDs
    {
        [ReadOnly, LabelWidth(165)]
        public string AppID;

        public UnityAdsIDs(string appID)
        {
            AppID = appID;
        }
    }
    #endregion

    #region VungleIDs
    /// <summary>
    /// Vungle serves two formats in the sequence tables, interstitial and rewarded video, each with
    /// its own placement.
    /// </summary>
    [System.Serializable]
    public class VungleIDs
    {
        [ReadOnly, LabelWidth(165)]
        public string AppID;
        [ReadOnly, LabelWidth(165)]
        public string InterstitialPlacementID;
        [ReadOnly, LabelWidth(165)]
        public string RewardedVideoPlacementID;

        public VungleIDs(string appID, string interstitialPlacementID, string rewardedVideoPlacementID)
        {
            AppID = appID;
            InterstitialPlacementID = interstitialPlacementID;
            RewardedVideoPlacementID = rewardedVideoPlacementID;
        }
    }
    #endregion

    #region Banner

    /// <summary>
    /// One row of the banner sequence table. EasyMonetizer reads these rows by position through
    /// EMSettings; the Index field is not used for lookup.
    /// </summary>
    [System.Serializable]
    public struct BannerAdSequence
    {
        /// <summary>
        /// Unity serializes enum fields by their integer value, so changing an explicit number
        /// remaps rows that are already saved. A number falling in a gap reaches the default case
        /// in EasyMonetizer and shows nothing.
        /// </summary>
        public enum AdvertType
        {
            NONE,
            ADMOBBANNER,
            FACEBOOKBANNER = 3,
            UNITYADSBANNER = 4
        }

        /// <summary>
        /// TableColumnWidth fixes the inspector column width; SecondaryNetwork sets none.
        /// </summary>
        [TableColumnWidth(30, Resizable = false)]
        public bool Alt;
        [TableColumnWidth(50, Resizable = false)]
        public int Index;
        [TableColumnWidth(180, Resizable = false)]
        public AdvertType PrimaryNetwork;
        public AdvertType SecondaryNetwork;

        public BannerAdSequence(bool alt, int index, AdvertType primaryNetwork, AdvertType secondaryNetwork)
        {
            Alt = alt;
            Index = index;
            PrimaryNetwork = primaryNetwork;
            SecondaryNetwork = secondaryNetwork;
        }
    }
    #endregion

    #region Interstitial
    /// <summary>
    /// Same layout as BannerAdSequence; the note there on how rows are read applies here too.
    /// </summary>
    [System.Serializable]
    public struct InterstitialAdSequence
    {
        /// <summary>
        /// ADMOBSTATICNTERSTITIAL is 1 by implicit numbering. The other explicit numbers follow the
        /// same serialization rule described for the banner enum.
        /// </summary>
        public enum AdvertType
        {
            NONE,
            ADMOBSTATICNTERSTITIAL,
            ADCOLONYVIDEOINTERSTITIAL = 2,
            FACEBOOKINTERSTITIAL = 4,
            UNITYADSVIDEOINTERSTITIAL = 6,
            VUNGLEVIDEOINTERSTITIAL = 7,
        }

        [TableColumnWidth(30, Resizable = false)]
        public bool Alt;
        [TableColumnWidth(50, Resizable = false)]
        public int Index;
        [TableColumnWidth(180, Resizable = false)]
        public AdvertType PrimaryNetwork;
        public AdvertType SecondaryNetwork;

        public InterstitialAdSequence(bool alt, int index, AdvertType primaryNetwork, AdvertType secondaryNetwork)
        {
            Alt = alt;
            Index = index;
            PrimaryNetwork = primaryNetwork;
            SecondaryNetwork = secondaryNetwork;
        }
    }
    #endregion

    #region RewardedVideo
    /// <summary>
    /// Rewarded video row with the same layout as BannerAdSequence.
    /// </summary>
    [System.Serializable]
    public struct RewardedAdSequence
    {
        /// <summary>
        /// These values feed both CheckRewardedVideoAdAvailability and DisplayRewardedVideoAd, so a
        /// value added here needs a case in both.
        /// </summary>
        public enum AdvertType
        {
            NONE,
            ADMOBREWARDEDVIDEO,
            FACEBOOKREWARDEDVIDEO = 3,
            UNTIYADSREWARDEDVIDEO = 5,
            VUNGLEREWARDEDVIDEO = 6,
        }

        [TableColumnWidth(30, Resizable = false)]
        public bool Alt;
        [TableColumnWidth(50, Resizable = false)]
        public int Index;
        [TableColumnWidth(180, Resizable = false)]
        public AdvertType PrimaryNetwork;
        public AdvertType SecondaryNetwork;

        public RewardedAdSequence(bool alt, int index, AdvertType primaryNetwork, AdvertType secondaryNetwork)
        {
            Alt = alt;
            Index = index;
            PrimaryNetwork = primaryNetwork;
            SecondaryNetwork = secondaryNetwork;
        }
    }
    #endregion

    #region NativeAd
    /// <summary>
    /// Native ad row with the same layout as BannerAdSequence.
    /// </summary>
    [System.Serializable]
    public struct NativeAdSequence
    {
        /// <summary>
        /// FACEBOOKNATIVEAD is 1 by implicit numbering and is the only network a native row can
        /// select.
        /// </summary>
        public enum AdvertType
        {
            NONE,
            FACEBOOKNATIVEAD
        }

        [TableColumnWidth(30, Resizable = false)]
        public bool Alt;
        [TableColumnWidth(50, Resizable = false)]
        public int Index;
        [TableColumnWidth(180, Resizable = false)]
        public AdvertType PrimaryNetwork;
        public AdvertType SecondaryNetwork;

        public NativeAdSequence(bool alt, int index, AdvertType primaryNetwork, AdvertType secondaryNetwork)
        {
            Alt = alt;
            Index = index;
            PrimaryNetwork = primaryNetwork;
            SecondaryNetwork = secondaryNetwork;
        }
    }
    #endregion
}
