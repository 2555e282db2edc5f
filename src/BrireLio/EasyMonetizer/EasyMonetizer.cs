/*
 * Routes ad and analytics requests from game code to per-network components that it attaches to
 * its own GameObject. Awake keeps a single surviving instance and sets up the consent component.
 * InitializeEM then adds analytics and the ad network components, and builds one alternation flag
 * per configured sequence row, so it must run before any show, hide or analytics call. Each Show
 * method looks up a sequence row in EMSettings by index, picks which of the row's two networks to
 * try first, and falls back to the other when the first has nothing ready. Rewarded video
 * completion is re-broadcast through a static event.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BrireLio.EasyMonetizer
{
    public class EasyMonetizer : MonoBehaviour
    {

        #region Singleton
        /// <summary>
        /// Set by the first instance to run Awake. Later copies destroy themselves before reaching
        /// the assignment, so this keeps pointing at the first one for as long as that object
        /// exists.
        /// </summary>
        public static EasyMonetizer Instance { get; private set; }

        /// <summary>
        /// Only _Privacy exists before InitializeEM. The others stay null until InitializeAnalytics
        /// and InitializeAdNetworks add them, so show, hide and analytics calls made earlier hit a
        /// null field.
        /// </summary>
        private EM_GameAnalytics _GameAnalytics;
        private EM_AdMob _AdMob;
        private EM_AdColony _AdColony;
        private EM_FacebookAds _FacebookAds;
        private EM_RavenAds _RavenAds;
        private EM_UnityAds _UnityAds;
        private EM_Vungle _Vungle;
        private EM_PrivacyConsent _Privacy;
        #endregion

        #region Variables
        /// <summary>
        /// Raised with no arguments by RewardedVideoCompleteCallBack. Because the event is static,
        /// subscriptions belong to no instance and last until they are removed.
        /// </summary>
        public delegate void OnRewardedVideoComplete();
        public static event OnRewardedVideoComplete OnRewardedVideoCompleted;

        /// <summary>
        /// Set at the start of InitializeEM, before any analytics or network component is created,
        /// and never cleared.
        /// </summary>
        private bool Initialized;

        /// <summary>
        /// Alternation flag for one sequence row. Lookups use the position in the list rather than
        /// SeqIndex, but the two agree because rows are appended in order starting from zero.
        /// </summary>
        [System.Serializable]
        public class InvertSequence
        {
            public int SeqIndex;
            public bool Invert;

            public InvertSequence(int index, bool state)
            {
                SeqIndex = index;
                Invert = state;
            }
        }

        /// <summary>
        /// One list per ad format, with one flag per configured row, all starting false.
        /// InitializeAdNetworks is the only place that fills them, so the Index later passed to a
        /// Show method must name a row that existed at that point.
        /// </summary>
        private List<InvertSequence> BannerInvert = new List<InvertSequence>();
        private List<InvertSequence> InterstitialInvert = new List<InvertSequence>();
        private List<InvertSequence> RewardedVideoInvert = new List<InvertSequence>();
        private List<InvertSequence> NativeAdInvert = new List<InvertSequence>();
        #endregion


        /// <summary>
        /// A second EasyMonetizer, for example one placed in a reloaded scene, removes its whole
        /// GameObject at once and returns before touching Instance. The first instance and its
        /// components therefore survive scene loads.
        /// </summary>
        private void Awake()
        {
            if (Instance != null)
            {
                DestroyImmediate(gameObject);
                return;
            }
            Instance = this;
            DontDestroyOnLoad(gameObject);


            // Consent is set up here rather than in InitializeEM, so ShowConsentDialogue and
            // HideConsentDialogue work before any network is initialized.
            _Privacy = gameObject.AddComponent<EM_PrivacyConsent>();
            _Privacy.InitializeConsent();
        }

        public bool IsInitialized()
        {
            return Initialized;
        }

        #region Initializing

        /// <summary>
        /// consentAvailable is passed unchanged to every network whose InitializeNetwork takes it.
        /// Raven ads and analytics are initialized without it, and analytics is started before the
        /// ad networks.
        /// </summary>
        public void InitializeEM(bool consentAvailable = false)
        {
            Initialized = true;
            InitializeAnalytics();
            InitializeAdNetworks(consentAvailable);
        }


        public void ShowConsentDialogue()
        {
            _Privacy.ShowConsent();
        }


        public void HideConsentDialogue()
        {
            _Privacy.HideConsent();
        }

        private void InitializeAnalytics()
        {
            ShowMessage("Initializing Analytics!");
            _GameAnalytics = gameObject.AddComponent<EM_GameAnalytics>();
            _GameAnalytics.InititalizeAnalytics();
        }

        /// <summary>
        /// Each network component is added and then initialized with its IDs from EMSettings, one
        /// after another. Raven ads take no IDs here.
        /// </summary>
        private void InitializeAdNetworks(bool consentAvailable)
        {
            ShowMessage("Initializing Ad Networks!");
            _AdMob = gameObject.AddComponent<EM_AdMob>();
            _AdMob.InitializeNetwork(EMSettings.FetchAdMobIDs(), consentAvailable);

            _AdColony = gameObject.AddComponent<EM_AdColony>();
            _AdColony.InitializeNetwork(EMSettings.FetchAdColonyIDs(), consentAvailable);

            _FacebookAds = gameObject.AddComponent<EM_FacebookAds>();
            _FacebookAds.InitializeNetwork(EMSettings.FetchFacebookAdsIDs(), consentAvailable);

            _RavenAds = gameObject.AddComponent<EM_RavenAds>();
            _RavenAds.InitializeRavenAds();

            _UnityAds = gameObject.AddComponent<EM_UnityAds>();
            _UnityAds.InitializeNetwork(EMSettings.FetchUnityAdsIDs(), consentAvailable);

            _Vungle = gameObject.AddComponent<EM_Vungle>();
            _Vungle.InitializeNetwork(EMSettings.FetchVungleIDs(), consentAvailable);

            // Builds the alternation flags after the networks. Index i matches the row index that
            // ShowBannerAd and the other Show methods receive, and a table with no rows leaves its
            // list empty.
            for (int i = 0; i < EMSettings.GetBannerSequencesLength(); i++)
            {
                BannerInvert.Add(new InvertSequence(i, false));
            }

            for (int i = 0; i < EMSettings.GetInterstitialSequencesLength(); i++)
            {
                InterstitialInvert.Add(new InvertSequence(i, false));
            }

            for (int i = 0; i < EMSettings.GetRewardedVideoSequencesLength(); i++)
            {
                RewardedVideoInvert.Add(new InvertSequence(i, false));
            }

            for (int i = 0; i < EMSettings.GetNativeAdSequencesLength(); i++)
            {
                NativeAdInvert.Add(new InvertSequence(i, false));
            }
        }

        #endregion

        #region Advertisement

        /// <summary>
        /// Index must name an existing banner row: with 3 rows, 0 to 2 pass the check. The primary
        /// network goes first unless the row's invert status is on and AlternateSequence marks this
        /// call as inverted, in which case the secondary goes first. If the first choice reports
        /// nothing shown, the other network is tried once and a message is logged.
        /// </summary>
        public void ShowBannerAd(int Index)
        {
            if (EMSettings.GetBannerSequencesLength() > 0 && Index <= EMSettings.GetBannerSequencesLength() - 1)
            {
                // Because && short-circuits, the flag only toggles for rows whose invert status is
                // on. With it on, successive calls alternate primary-first, secondary-first,
                // primary-first, and so on.
                if (EMSettings.GetBannerSequenceInvertStatus(Index) && AlternateSequence(Index, BannerInvert))
                {
                    if (DisplayBannerAd(EMSettings.GetSecondaryBannerAdSequence(Index)))
                    {
                        ShowMessage("Displaying Primary (Inverted) network (" + EMSettings.GetSecondaryBannerAdSequence(Index) + ")");
                    }
                    else
                    {
                        DisplayBannerAd(EMSettings.GetPrimaryBannerAdSequence(Index));
                        ShowMessage("Primary network (" + EMSettings.GetSecondaryBannerAdSequence(Index) + ") failed. Displaying Secondary (Inverted) ad network (" + EMSettings.GetPrimaryBannerAdSequence(Index) + ")");
                    }
                }
                else
                {
                    if (DisplayBannerAd(EMSettings.GetPrimaryBannerAdSequence(Index)))
                    {
                        ShowMessage("Displaying Primary network (" + EMSettings.GetPrimaryBannerAdSequenceName(Index) + ")");
                    }
                    else
                    {
                        DisplayBannerAd(EMSettings.GetSecondaryBannerAdSequence(Index));
                        ShowMessage("Primary network (" + EMSettings.GetPrimaryBannerAdSequenceName(Index) + ") failed. Displaying secondary ad network (" + EMSettings.GetSecondaryBannerAdSequence(Index) + ")");
                    }
                }
            }
            else
            {
                // An empty table or an Index past the last row only logs, and only when EMSettings
                // enables logs.
                ShowError("Please specify a sequence(Banner) at index: (" + Index + ") in EMSettings !");
            }
        }

        /// <summary>
        /// Hides the banner on all three networks that DisplayBannerAd can show, whichever one is
        /// currently showing. With no banner rows, it only logs.
        /// </summary>
        public void HideBannerAd()
        {
            if (EMSettings.GetBannerSequencesLength() > 0)
            {
                ShowMessage("Hide Banner Ads");
                _AdMob.HideBannerAd();
                _FacebookAds.HideBannerAd();
                _UnityAds.HideBannerAd();
            }
            else
            {
                ShowError("Please specify a sequence(Banner) in EMSettings !");
            }
        }


        /// <summary>
        /// Same choice and fallback as ShowBannerAd, applied to the interstitial table and the
        /// InterstitialInvert flags. Five networks can serve it; see DisplayInterstitialAd.
        /// </summary>
        public void ShowInterstitialAd(int Index)
        {
            if (EMSettings.GetInterstitialSequencesLength() > 0 && Index <= EMSettings.GetInterstitialSequencesLength() - 1)
            {
                if (EMSettings.GetInterstitialSequenceInvertStatus(Index) && AlternateSequence(Index, InterstitialInvert))
                {
                    if (DisplayInterstitialAd(EMSettings.GetSecondaryInterstitialAdSequence(Index)))
                    {
                        ShowMessage("Displaying Primary (Inverted) network (" + EMSettings.GetSecondaryInterstitialAdSequenceName(Index) + ")");
                    }
                    else
                    {
                        DisplayInterstitialAd(EMSettings.GetPrimaryInterstitialAdSequence(Index));
                        ShowMessage("Primary network (" + EMSettings.GetSecondaryInterstitialAdSequenceName(Index) + ") failed. Displaying Secondary (Inverted) ad network (" + EMSettings.GetPrimaryInterstitialAdSequenceName(Index) + ")");
                    }
                }
                else
                {
                    if (DisplayInterstitialAd(EMSettings.GetPrimaryInterstitialAdSequence(Index)))
                    {
                        ShowMessage("Displaying Primary network (" + EMSettings.GetPrimaryInterstitialAdSequenceName(Index) + ")");
                    }
                    else
                    {
                        DisplayInterstitialAd(EMSettings.GetSecondaryInterstitialAdSequence(Index));
                        ShowMessage("Primary network (" + EMSettings.GetPrimaryInterstitialAdSequenceName(Index) + ") failed. Displaying secondary ad network (" + EMSettings.GetSecondaryInterstitialAdSequenceName(Index) + ")");
                    }
                }
            }
            else
            {
                ShowError("Please specify a sequence(Interstitial) at index: (" + Index + ") in EMSettings !");
            }
        }

        /// <summary>
        /// Same flow as ShowBannerAd, applied to rewarded videos. No reward is granted here; game
        /// code learns that a video finished through OnRewardedVideoCompleted.
        /// </summary>
        public void ShowRewardedVideoAd(int Index)
        {
            if (EMSettings.GetRewardedVideoSequencesLength() > 0 && Index <= EMSettings.GetRewardedVideoSequencesLength() - 1)
            {
                if (EMSettings.GetRewardedVideoSequenceInvertStatus(Index) && AlternateSequence(Index, RewardedVideoInvert))
                {
                    if (DisplayRewardedVideoAd(EMSettings.GetSecondaryRewardedVideoAdSequence(Index)))
                    {
                        ShowMessage("Displaying Primary (Inverted) network (" + EMSettings.GetSecondaryRewardedVideoAdSequenceName(Index) + ")");
                    }
                    else
                    {
                        DisplayRewardedVideoAd(EMSettings.GetPrimaryRewardedVideoAdSequence(Index));
                        ShowMessage("Primary network (" + EMSettings.GetSecondaryRewardedVideoAdSequenceName(Index) + ") failed. Displaying Secondary (Inverted) ad network (" + EMSettings.GetPrimaryRewardedVideoAdSequenceName(Index) + ")");
                    }
                }
                else
                {
                    if (DisplayRewardedVideoAd(EMSettings.GetPrimaryRewardedVideoAdSequence(Index)))
                    {
                        ShowMessage("Displaying Primary network (" + EMSettings.GetPrimaryRewardedVideoAdSequenceName(Index) + ")");
                    }
                    else
                    {
                        DisplayRewardedVideoAd(EMSettings.GetSecondaryRewardedVideoAdSequence(Index));
                        ShowMessage("Primary network (" + EMSettings.GetPrimaryRewardedVideoAdSequenceName(Index) + ") failed. Displaying secondary ad network (" + EMSettings.GetSecondaryRewardedVideoAdSequence(Index) + ")");
                    }
                }
            }
            else
            {
                ShowError("Please specify a sequence(Rewarded Video) at index: (" + Index + ") in EMSettings !");
            }
        }

        /// <summary>
        /// Same flow as ShowBannerAd, applied to the native table. Facebook is the only network
        /// DisplayNativeAd can show, so a row with NONE for both networks shows nothing.
        /// </summary>
        public void ShowNativeAd(int Index)
        {
            if (EMSettings.GetNativeAdSequencesLength() > 0 && Index <= EMSettings.GetNativeAdSequencesLength() - 1)
            {
                if (EMSettings.GetNativeAdSequenceInvertStatus(Index) && AlternateSequence(Index, NativeAdInvert))
                {
                    if (DisplayNativeAd(EMSettings.GetSecondaryNativeAdequence(Index)))
                    {
                        ShowMessage("Displaying Primary (Inverted) network (" + EMSettings.GetSecondaryNativeAdequenceName(Index) + ")");
                    }
                    else
                    {
                        DisplayNativeAd(EMSettings.GetPrimaryNativeAdSequence(Index));
                        ShowMessage("Primary network (" + EMSettings.GetSecondaryNativeAdequenceName(Index) + ") failed. Displaying Secondary (Inverted) ad network (" + EMSettings.GetPrimaryNativeAdSequenceName(Index) + ")");
                    }
                }
                else
                {
                    if (DisplayNativeAd(EMSettings.GetPrimaryNativeAdSequence(Index)))
                    {
                        ShowMessage("Displaying Primary network (" + EMSettings.GetPrimaryNativeAdSequenceName(Index) + ")");
                    }
                    else
                    {
                        DisplayNativeAd(EMSettings.GetSecondaryNativeAdequence(Index));
                        ShowMessage("Primary network (" + EMSettings.GetPrimaryNativeAdSequenceName(Index) + ") failed. Displaying secondary ad network (" + EMSettings.GetSecondaryNativeAdequenceName(Index) + ")");
                    }
                }
            }
            else
            {
                ShowError("Please specify a sequence(Native Ad) at index: (" + Index + ") in EMSettings !");
            }
        }

        /// <summary>
        /// Facebook is the only network this class shows native ads on, so it is the only one
        /// hidden.
        /// </summary>
        public void HideNativeAd()
        {
            if (EMSettings.GetNativeAdSequencesLength() > 0)
            {
                _FacebookAds.HideNativeAd();
            }
            else
            {
                ShowError("Please specify a sequence(Native Ad) in EMSettings !");
            }
        }


        /// <summary>
        /// Returns true if either of row Index's networks has a rewarded video ready, checking the
        /// primary first. Unlike ShowRewardedVideoAd, it ignores the invert setting and never
        /// touches the alternation flags, so checking first does not change which network the next
        /// show tries first.
        /// </summary>
        public bool IsRewardedVideoAvailable(int Index)
        {
            if (EMSettings.GetRewardedVideoSequencesLength() > 0)
            {
                if (CheckRewardedVideoAdAvailability(EMSettings.GetPrimaryRewardedVideoAdSequence(Index)))
                {
                    return true;
                }
                else if (CheckRewardedVideoAdAvailability(EMSettings.GetSecondaryRewardedVideoAdSequence(Index)))
                {
                    return true;
                }
                return false;
            }
            return false;
        }


        #region Raven Ads
        /// <summary>
        /// The Raven methods pass straight through to the Raven component created in InitializeEM.
        /// No sequence table or fallback is involved.
        /// </summary>
        public void ShowRavenIconAd()
        {
            _RavenAds.ShowRavenIcon();
        }

        public void HideRavenIconAd()
        {
            _RavenAds.DestroyIcon();
        }

        public void ShowRavenNativeAd()
        {
            _RavenAds.ShowRavenNativeAd();
        }

        public void HideRavenNativeAd()
        {
            _RavenAds.HideRavenNativeAd();
        }

        /// <summary>
        /// Returns the Raven component's own result unchanged.
        /// </summary>
        public bool ShowRavenInterstitialAd()
        {
            return _RavenAds.ShowRavenInterstitial();
        }
        #endregion

        #region Heyzap Ads
        public bool ShowHeyzapInterstitialAd()
        {
            return false;
        }
        #endregion

        #region Internal Methods
        /// <summary>
        /// Shows a banner on network only when that network reports one ready, and returns whether
        /// it showed. NONE and any value without a case return false, which sends the caller to the
        /// fallback network.
        /// </summary>
        private bool DisplayBannerAd(BannerAdSequence.AdvertType network)
        {
            switch (network)
            {
                case BannerAdSequence.AdvertType.NONE:
                    return false;
                case BannerAdSequence.AdvertType.ADMOBBANNER:
                    if (_AdMob.CheckBannerAdAvailability())
                    {
                        _AdMob.ShowBannerAd();
                        return true;
                    }
                    return false;
                case BannerAdSequence.AdvertType.FACEBOOKBANNER:
                    if (_FacebookAds.CheckBannerAdAvailability())
                    {
                        _FacebookAds.ShowBannerAd();
                        return true;
                    }
                    return false;
                case BannerAdSequence.AdvertType.UNITYADSBANNER:
                    if (_UnityAds.CheckBannerAdAvailability())
                    {
                        _UnityAds.ShowBannerAd();
                        return true;
                    }
                    return false;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Interstitial counterpart of DisplayBannerAd: each case checks availability first and
        /// returns true only when it actually called show.
        /// </summary>
        private bool DisplayInterstitialAd(InterstitialAdSequence.AdvertType network)
        {
            switch (network)
            {
                case InterstitialAdSequence.AdvertType.NONE:
                    return false;
                case InterstitialAdSequence.AdvertType.ADMOBSTATICNTERSTITIAL:
                    if (_AdMob.CheckInterstitialAdAvailability())
                    {
                        _AdMob.ShowInterstitialAd();
                        return true;
                    }
                    return false;
                case InterstitialAdSequence.AdvertType.ADCOLONYVIDEOINTERSTITIAL:
                    if (_AdColony.CheckInterstitialAdAvailability())
                    {
                        _AdColony.ShowInterstitialAd();
                        return true;
                    }
                    return false;
                case InterstitialAdSequence.AdvertType.FACEBOOKINTERSTITIAL:
                    if (_FacebookAds.CheckInterstitialAdAvailability())
                    {
                        _FacebookAds.ShowInterstitialAd();
                        return true;
                    }
                    return false;
                case InterstitialAdSequence.AdvertType.UNITYADSVIDEOINTERSTITIAL:
                    if (_UnityAds.CheckInterstitialAdAvailability())
                    {
                        _UnityAds.ShowInterstitialAd();
                        return true;
                    }
                    return false;
                case InterstitialAdSequence.AdvertType.VUNGLEVIDEOINTERSTITIAL:
                    if (_Vungle.CheckInterstitialAdAvailability())
                    {
                        _Vungle.ShowInterstitialAd();
                        return true;
                    }
                    return false;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Checks availability without showing anything; IsRewardedVideoAvailable uses it. NONE and
        /// unlisted values count as unavailable.
        /// </summary>
        private bool CheckRewardedVideoAdAvailability(RewardedAdSequence.AdvertType network)
        {
            switch (network)
            {
                case RewardedAdSequence.AdvertType.NONE:
                    return false;
                case RewardedAdSequence.AdvertType.ADMOBREWARDEDVIDEO:
                    return _AdMob.CheckRewardedVideoAdAvailability();
                case RewardedAdSequence.AdvertType.FACEBOOKREWARDEDVIDEO:
                    return _FacebookAds.CheckRewardedVideoAdAvailability();
                case RewardedAdSequence.AdvertType.UNTIYADSREWARDEDVIDEO:
                    return _UnityAds.CheckRewardedVideoAdAvailability();
                case RewardedAdSequence.AdvertType.VUNGLEREWARDEDVIDEO:
                    return _Vungle.CheckRewardedVideoAdAvailability();
                default:
                    return false;
            }
        }

        /// <summary>
        /// Rewarded video counterpart of DisplayBannerAd, covering the same four networks as
        /// CheckRewardedVideoAdAvailability.
        /// </summary>
        private bool DisplayRewardedVideoAd(RewardedAdSequence.AdvertType network)
        {
            switch (network)
            {
                case RewardedAdSequence.AdvertType.NONE:
                    return false;
                case RewardedAdSequence.AdvertType.ADMOBREWARDEDVIDEO:
                    if (_AdMob.CheckRewardedVideoAdAvailability())
                    {
                        _AdMob.ShowRewardedVideoAd();
                        return true;
                    }
                    return false;
                case RewardedAdSequence.AdvertType.FACEBOOKREWARDEDVIDEO:
                    if (_FacebookAds.CheckRewardedVideoAdAvailability())
                    {
                        _FacebookAds.ShowRewardedVideoAd();
                        return true;
                    }
                    return false;
                case RewardedAdSequence.AdvertType.UNTIYADSREWARDEDVIDEO:
                    if (_UnityAds.CheckRewardedVideoAdAvailability())
                    {
                        _UnityAds.ShowRewardedVideoAd();
                        return true;
                    }
                    return false;
                case RewardedAdSequence.AdvertType.VUNGLEREWARDEDVIDEO:
                    if (_Vungle.CheckRewardedVideoAdAvailability())
                    {
                        _Vungle.ShowRewardedVideoAd();
                        return true;
                    }
                    return false;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Unlike the other Display methods, the Facebook case calls ShowNativeAd without an
        /// availability check and returns true. For that network, the caller's fallback branch is
        /// therefore not taken.
        /// </summary>
        private bool DisplayNativeAd(NativeAdSequence.AdvertType network)
        {
            switch (network)
            {
                case NativeAdSequence.AdvertType.NONE:
                    return false;
                case NativeAdSequence.AdvertType.FACEBOOKNATIVEAD:
                    _FacebookAds.ShowNativeAd();
                    return true;
                default:
                    return false;
            }
        }
        #endregion

        /// <summary>
        /// Raises OnRewardedVideoCompleted for every subscriber. The null check keeps a call with
        /// no subscribers from throwing.
        /// </summary>
        public void RewardedVideoCompleteCallBack(string adNetwork)
        {

            if (OnRewardedVideoCompleted != null)
                OnRewardedVideoCompleted();
        }

        /// <summary>
        /// Flips the flag for row index and returns the value it had before the flip. Starting from
        /// false: the first call sets true and returns false (primary first), the second sets false
        /// and returns true (secondary first), and the pattern repeats. index must be inside the
        /// list.
        /// </summary>
        private bool AlternateSequence(int index, List<InvertSequence> SequenceIdentifer)
        {
            if (SequenceIdentifer[index].Invert)
            {
                SequenceIdentifer[index].Invert = false;
                return true;
            }
            SequenceIdentifer[index].Invert = true;
            return false;
        }

        #endregion

        #region DebugLog
        /// <summary>
        /// These log methods are static, so they work without Instance. Each writes through
        /// Debug.Log with the same prefix, and only when EMSettings enables logs.
        /// </summary>
        public static void ShowMessage(string message)
        {

            if (EMSettings.IsShowLogsEnabled())
                Debug.Log("EasyMonetizer: " + message);
        }

        public static void ShowWarning(string message)
        {
            if (EMSettings.IsShowLogsEnabled())
                Debug.Log("EasyMonetizer: " + message);
        }

        public static void ShowError(string message)
        {
            if (EMSettings.IsShowLogsEnabled())
                Debug.Log("EasyMonetizer: " + message);
        }
        #endregion

        #region GameAnalytics Events

        #region Raven Ads Events
        /// <summary>
        /// The Raven event methods pass name and platform to the analytics component unchanged.
        /// They need InitializeEM to have created that component.
        /// </summary>
        public void RavenIconShownEvent(string name, string platform)
        {
            _GameAnalytics.IconAdShown(name, platform);
        }

        public void RavenInterstitialShownEvent(string name, string platform)
        {
            _GameAnalytics.InterstitialAdShown(name, platform);
        }

        public void RavenNativeAdShownEvent(string name, string platform)
        {
            _GameAnalytics.NativeAdShown(name, platform);
        }

        public void RavenIconClickedEvent(string name, string platform)
        {
            _GameAnalytics.IconAdClicked(name, platform);
        }

        public void RavenInterstitialClickeEvent(string name, string platform)
        {
            _GameAnalytics.InterstitialAdClicked(name, platform);
        }

        public void RavenNativeAdClickeEvent(string name, string platform)
        {
            _GameAnalytics.NativeAdClicked(name, platform);
        }
        #endregion

        /// <summary>
        /// The two overloads forward to the matching analytics call, with or without a level index.
        /// </summary>
        public void SceneLoadedEvent(string currentScene)
        {
            _GameAnalytics.SceneLoadEvent(currentScene);
        }

        public void SceneLoadedEvent(string currentScene, int levelIndex)
        {
            _GameAnalytics.SceneLoadEvent(currentScene, levelIndex);
        }

        /// <summary>
        /// The level index is sent as its decimal string, so level 7 is reported as "7".
        /// </summary>
        public void LevelCompletedEvent(int levelIndex)
        {
            _GameAnalytics.LevelCompleteEvent(levelIndex.ToString());
        }

        public void LevelFailedEvent(int levelIndex)
        {
            _GameAnalytics.LevelFailedEvent(levelIndex.ToString());
        }
        #endregion

    }
}
