/*
 * Wraps the Vungle SDK for EasyMonetizer, and InitializeNetwork must run first. It reports consent
 * to the SDK, puts either the test IDs or the supplied IDs in AdIDs, starts the SDK and subscribes
 * to its events. Once the SDK reports it is ready, both placements are loaded. The Show methods
 * play a loaded ad, or else start a load and return false. Each finished ad reloads its own
 * placement, and a completed rewarded view is reported to the EasyMonetizer component on the same
 * GameObject.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BrireLio.EasyMonetizer
{
    public class EM_Vungle : MonoBehaviour
    {
        /// <summary>
        /// App and placement IDs in use, set only by InitializeNetwork; every other method reads
        /// them, so InitializeNetwork has to come first.
        /// </summary>
        private VungleIDs AdIDs;
        private Dictionary<string, bool> placements;
        private bool consentGiven;
        private Vungle.Consent consentState;

        /// <summary>
        /// A true consent maps to Accepted and false to Denied, and that state is sent to the SDK
        /// before Vungle.init.
        /// </summary>
        public void InitializeNetwork(VungleIDs IDs, bool consent)
        {
            EasyMonetizer.ShowMessage("Setting up Vungle !");

            if (consent)
            {
                consentState = Vungle.Consent.Accepted;
            }
            else
            {
                consentState = Vungle.Consent.Denied;
            }

            if (consentState == Vungle.Consent.Accepted)
            {
                Vungle.updateConsentStatus(consentState, "1.0");
            }
            else
            {
                Vungle.updateConsentStatus(consentState, "1.0");
            }


            // In test mode the IDs passed in are ignored and the fixed test IDs are used for the
            // whole session.
            if (EMSettings.IsTestModeEnabled() == true)
            {
                // Test IDs
                AdIDs = new VungleIDs("VUNGLE_TEST_APP_ID", "VUNGLE_TEST_PLACEMENT_1", "VUNGLE_TEST_PLACEMENT_2");
            }
            else
            {
                AdIDs = IDs;
            }

            // An empty rewarded ID leaves only the interstitial entry. The two IDs must differ,
            // because the collection initializer calls Add and throws on a duplicate key.
            if (AdIDs.RewardedVideoPlacementID != string.Empty)
            {
                EasyMonetizer.ShowMessage("Rewarded");
                this.placements = new Dictionary<string, bool>() { {AdIDs.InterstitialPlacementID, false }, { AdIDs.RewardedVideoPlacementID, false } };
            }
            else
            {
                EasyMonetizer.ShowMessage("Not Rewarded");
                this.placements = new Dictionary<string, bool>() { { AdIDs.InterstitialPlacementID, false } };
            }

            // Loading waits for onInitializeEvent and does not start here.
            Vungle.init(AdIDs.AppID);
            InitializeEventHandlers();

        }

        public bool CheckInterstitialAdAvailability()
        {
            return Vungle.isAdvertAvailable(AdIDs.InterstitialPlacementID);
        }

        public bool CheckRewardedVideoAdAvailability()
        {
            return Vungle.isAdvertAvailable(AdIDs.RewardedVideoPlacementID);
        }

        /// <summary>
        /// Returns true only when an ad was ready and playAd was called; otherwise it queues a load
        /// and returns false, so the caller can try again later.
        /// </summary>
        public bool ShowInterstitialAd()
        {
            if (Vungle.isAdvertAvailable(AdIDs.InterstitialPlacementID) == true)
            {
                Vungle.playAd(AdIDs.InterstitialPlacementID);
                EasyMonetizer.ShowMessage("Displaying Vungle Interstitial.");
                return true;
            }
            else
            {
                RequestInterstitialAd();
                return false;
            }
        }

        public bool ShowRewardedVideoAd()
        {
            if (Vungle.isAdvertAvailable(AdIDs.RewardedVideoPlacementID) == true)
            {
                Vungle.playAd(AdIDs.RewardedVideoPlacementID);
                EasyMonetizer.ShowMessage("Displaying Vungle Rewarded Video.");
                return true;
            }
            else
            {
                RequestRewardedVideoAd();
                return false;
            }
        }

        private void RequestInterstitialAd()
        {
            Vungle.loadAd(AdIDs.InterstitialPlacementID);
        }

        private void RequestRewardedVideoAd()
        {
            Vungle.loadAd(AdIDs.RewardedVideoPlacementID);
        }

        void InitializeEventHandlers()
        {
            // These are static SDK events, so each call to InitializeNetwork adds one more handler
            // of each kind.
            Vungle.onInitializeEvent += () =>
            {
                EasyMonetizer.ShowMessage("Vungle SDK Initialized !");

                // Both placements are loaded once here, and the finished-ad handler keeps them
                // loaded after that.
                RequestInterstitialAd();
                RequestRewardedVideoAd();
            };

            Vungle.onAdFinishedEvent += (placementID, args) =>
            {
                EasyMonetizer.ShowMessage("Ad finished - placementID " + placementID + ", was call to action clicked:" + args.WasCallToActionClicked + ", is completed view:" + args.IsCompletedView);

                // A placement ID that matches neither ID is only logged and is not reloaded.
                if (placementID == AdIDs.InterstitialPlacementID)
                {
                    RequestInterstitialAd();
                }
                else if (placementID == AdIDs.RewardedVideoPlacementID)
                {
                    // The reward callback runs only for a completed view of the rewarded
                    // placement. An EasyMonetizer component must be on this GameObject.
                    if (args.IsCompletedView)
                        gameObject.GetComponent<EasyMonetizer>().RewardedVideoCompleteCallBack("Vungle");
                    RequestRewardedVideoAd();
                }
            };
        }
    }
}
