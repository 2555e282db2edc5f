/*
 * Wraps the Audience Network SDK for banner, interstitial, rewarded-video and native ads. Each
 * format keeps its ad object plus a loaded flag. A request disposes the previous object, then
 * registers a new one with this GameObject, sets its callbacks and loads it. The did-load callback
 * sets the flag that the check methods read. Checks and shows that find the flag false start a
 * fresh request and return false, and the close callbacks dispose and re-request. The native ad is
 * drawn into a panel built from a Resources prefab, kept hidden until ShowNativeAd fills it.
 */
using AudienceNetwork;
using UnityEngine;
using UnityEngine.UI;

namespace BrireLio.EasyMonetizer{
	public class EM_FacebookAds : MonoBehaviour {

		FacebookIDs AdIDs;

		AdView bannerAd;
		AdPosition bannerPosition;
		AdSize bannerSize;
		bool isBannerLoaded = false;

		InterstitialAd interstitialAd;
		bool isInterstitialLoaded = false;

		RewardedVideoAd rewardedVideoAd;
		bool isRewardedVideoLoaded = false;

		GameObject nativeAdPrefab;
		NativeAd nativeAd;
		EM_FacebookNativeAd nativeAdLogic;
		bool isNativeAdLoaded = false;

		/// <summary>
		/// The native prefab is loaded before any request because RequestNativeAd instantiates it.
		/// The native ad is requested only when its ID is non-empty, while the other three formats
		/// are requested on every call.
		/// </summary>
		public void InitializeNetwork(FacebookIDs IDs, bool consent){
			EasyMonetizer.ShowMessage("Setting up FacebookAds !");
			if (EMSettings.IsTestModeEnabled ())
				AdIDs = new FacebookIDs("YOUR_PLACEMENT_ID", "YOUR_PLACEMENT_ID", "YOUR_PLACEMENT_ID", "YOUR_PLACEMENT_ID");
			else
				AdIDs = IDs;

			nativeAdPrefab = Resources.Load("BrireLio/EasyMonetizer/Facebook/FacebookNativeAd") as GameObject;

			SetBannerSizeAndPosition ();
			RequestBannerAd ();
			RequestInterstitialAd ();
			RequestRewardedVideoAd ();

			if (AdIDs.NativeAdID != string.Empty)
				RequestNativeAd ();
		}

		public bool CheckBannerAdAvailability(){
			if (!isBannerLoaded) {
				RequestBannerAd ();
				return false;
			}

			return true;
		}


		/// <summary>
		/// The banner is shown at the position chosen in SetBannerSizeAndPosition, and only after
		/// AdViewDidLoad has set isBannerLoaded.
		/// </summary>
		public bool ShowBannerAd(){
			if (CheckBannerAdAvailability ()) {
				EasyMonetizer.ShowMessage ("Facebook Banner Shown.");
				bannerAd.Show (bannerPosition);
				return true;
			}

			RequestBannerAd ();
			return false;
		}


		/// <summary>
		/// Hiding disposes the banner and loads a replacement, so the next ShowBannerAd can succeed
		/// once that one loads.
		/// </summary>
		public void HideBannerAd(){
			if (bannerAd != null) {
				EasyMonetizer.ShowMessage ("Facebook Banner Destroyed.");
				isBannerLoaded = false;
				bannerAd.Dispose ();
				RequestBannerAd ();
			}
		}


		/// <summary>
		/// isBannerLoaded is cleared first, so checks report no banner until the new AdView's load
		/// callback fires.
		/// </summary>
		void RequestBannerAd(){
			EasyMonetizer.ShowMessage ("Requesting Facebook Banner.");
			isBannerLoaded = false;
			// The banner it replaces, loaded or not, is disposed first.
			if (bannerAd != null)
				bannerAd.Dispose ();
			bannerAd = new AdView (AdIDs.BannerID, bannerSize);
			bannerAd.Register (this.gameObject);
			SetupBannerDelegates ();
			bannerAd.LoadAd ();
		}

		/// <summary>
		/// Callbacks are plain assignments on the current bannerAd, so they must be set again on
		/// each new AdView. A failure only clears the flag and logs, with no retry until the next
		/// check or show.
		/// </summary>
		void SetupBannerDelegates(){
			bannerAd.AdViewDidLoad = delegate {
				isBannerLoaded = true;
				EasyMonetizer.ShowMessage ("Loaded Facebook Banner.");
			};

			bannerAd.AdViewDidFailWithError = delegate(string error) {
				isBannerLoaded = false;
				EasyMonetizer.ShowMessage ("Facebook Banner failed to load :" + error);
			};

			bannerAd.AdViewWillLogImpression = delegate {
				EasyMonetizer.ShowMessage ("Facebook Banner impression logged.");
			};

			bannerAd.AdViewDidClick = delegate {
				EasyMonetizer.ShowMessage ("Facebook Banner clicked.");
			};
		}

		void SetBannerSizeAndPosition(){
			switch (EMSettings.FetchBannerPosition ()) {
			case BannerPositions.TOP:
				bannerPosition = AdPosition.TOP;
				break;

			case BannerPositions.BOTTOM:
				bannerPosition = AdPosition.BOTTOM;
				break;
			}

			switch (EMSettings.FetchBannerSize ()) {
			case BannerSizes.SMART:
				bannerSize = AdSize.BANNER_HEIGHT_50;
				break;

			case BannerSizes.STANDARD:
				bannerSize = AdSize.BANNER_HEIGHT_50;
				break;
			}
		}




		public bool CheckInterstitialAdAvailability(){
			if (isInterstitialLoaded) {
				return true;
			}

			RequestInterstitialAd ();
			return false;
		}


		public bool ShowInterstitialAd()
		{
			// The loaded flag is cleared before Show, so a second call during the display reports
			// no ad; the close callback then disposes the ad and requests the next.
			if (CheckInterstitialAdAvailability()) {
				isInterstitialLoaded = false;
				interstitialAd.Show ();
				EasyMonetizer.ShowMessage ("Displaying Facebook Interstitial.");
				return true;
			}

			RequestInterstitialAd();
			return false;
		}


		void RequestInterstitialAd(){
			isInterstitialLoaded = false;
			EasyMonetizer.ShowMessage ("Requesting Facebook Interstitial.");
			if (interstitialAd != null)
				interstitialAd.Dispose ();
			interstitialAd = new InterstitialAd (AdIDs.InterstitalID);
			interstitialAd.Register (this.gameObject);
			SetupInterstitialDelegates ();
			interstitialAd.LoadAd ();
		}

		void SetupInterstitialDelegates(){
			interstitialAd.InterstitialAdDidLoad = delegate {
				EasyMonetizer.ShowMessage ("Facebook Interstitial ad loaded.");
				isInterstitialLoaded = true;
			};


			interstitialAd.interstitialAdDidClose = delegate {
				EasyMonetizer.ShowMessage ("Facebook Interstitial ad did close.");
				if(interstitialAd!=null)
				{
					interstitialAd.Dispose();
					RequestInterstitialAd();
				}
			};
		}



		public bool CheckRewardedVideoAdAvailability(){
			if (isRewardedVideoLoaded) {
				return true;
			}

			RequestRewardedVideoAd ();
			return false;
		}


		public bool ShowRewardedVideoAd()
		{
			// Unlike the interstitial path, isRewardedVideoLoaded stays true here until the close
			// callback's request clears it.
			if (CheckRewardedVideoAdAvailability()) {
				rewardedVideoAd.Show ();
				EasyMonetizer.ShowMessage ("Displaying Facebook Rewarded Video.");
				return true;
			}

			RequestRewardedVideoAd();
			return false;
		}


		void RequestRewardedVideoAd(){
			isRewardedVideoLoaded = false;
			EasyMonetizer.ShowMessage ("Requesting Facebook Rewarded Video.");
			if (rewardedVideoAd != null)
				rewardedVideoAd.Dispose ();
			rewardedVideoAd = new RewardedVideoAd (AdIDs.RewardedVideoID);
			rewardedVideoAd.Register (this.gameObject);
			SetupRewardedVideoDelegates ();
			rewardedVideoAd.LoadAd ();
		}

		void SetupRewardedVideoDelegates(){
			rewardedVideoAd.RewardedVideoAdDidLoad = delegate {
				isRewardedVideoLoaded = true;
				EasyMonetizer.ShowMessage ("Facebook Rewarded Video Loaded.");
			};

			rewardedVideoAd.RewardedVideoAdDidFailWithError = delegate (string error) {
				isRewardedVideoLoaded = false;
				EasyMonetizer.ShowMessage ("Facebook Rewarded Video failed to load.");
			};

			// Reward is reported on the completion event only, so a video closed before its end
			// gives none; the close disposes the ad and requests the next.
			rewardedVideoAd.RewardedVideoAdComplete = delegate {
				EasyMonetizer.ShowMessage ("Facebook Rewarded Video Completed.");
				gameObject.GetComponent<EasyMonetizer>().RewardedVideoCompleteCallBack("FacebookAds");
			};

			rewardedVideoAd.rewardedVideoAdDidClose = delegate {
				EasyMonetizer.ShowMessage ("Facebook Rewarded Video Closed.");
				if(rewardedVideoAd!=null)
				{
					rewardedVideoAd.Dispose();
					RequestRewardedVideoAd ();
				}
			};
		}

		/// <summary>
		/// Unlike the other checks, this one starts no request on a miss; ShowNativeAd does.
		/// </summary>
		public bool CheckNativeAdAvailability(){
			if (isNativeAdLoaded) {
				return true;
			}

			return false;
		}
			
		/// <summary>
		/// Clearing the flag makes a second ShowNativeAd call request a new ad instead of refilling
		/// the panel.
		/// </summary>
		public bool ShowNativeAd(){
			if (CheckNativeAdAvailability ()) {
				isNativeAdLoaded = false;
				CreateNativeAd ();
				return true;
			} 

			RequestNativeAd ();
			return false;
		}


		/// <summary>
		/// Hiding disposes the ad and destroys the panel, so InitNativeAds builds a new one. It
		/// then schedules RequestNativeAd by name through Invoke, three seconds later.
		/// </summary>
		public void HideNativeAd(){
			if (nativeAd != null) {
				nativeAd.Dispose ();
			}
			nativeAd = null;
			isNativeAdLoaded = false;

			Destroy (nativeAdLogic.gameObject);

			Invoke ("RequestNativeAd", 3);
		}

		public void RequestNativeAd(){
			isNativeAdLoaded = false;
			// InitNativeAds keeps the panel that exists and instantiates the prefab only when
			// there is none (the first request, or after the panel was destroyed).
			InitNativeAds ();

			if (nativeAd != null) {
				nativeAd.Dispose();
			}

			nativeAd = new NativeAd (AdIDs.NativeAdID);
			EasyMonetizer.ShowMessage ("Native ad OBJ " + nativeAdLogic.gameObject);
			nativeAd.RegisterGameObject (nativeAdLogic.gameObject);

			SetupNativeAdDelegates ();
			nativeAd.LoadAd ();
			EasyMonetizer.ShowMessage ("Requesting Facebook Native ad.");
		}

		/// <summary>
		/// The new panel starts invisible, non-interactive and transparent to raycasts through
		/// NativeCanvas; CreateNativeAd reverses all three.
		/// </summary>
		void InitNativeAds() {
			if (nativeAdLogic == null) {
				nativeAdLogic = Instantiate (nativeAdPrefab.transform).GetComponent<EM_FacebookNativeAd> ();
				nativeAdLogic.EM_Native = this;
				nativeAdLogic.NativeCanvas.interactable = false;
				nativeAdLogic.NativeCanvas.alpha = 0;
				nativeAdLogic.NativeCanvas.blocksRaycasts = false;
			}
		}


		/// <summary>
		/// A load failure only logs and leaves isNativeAdLoaded false, so the next ShowNativeAd
		/// requests again.
		/// </summary>
		void SetupNativeAdDelegates(){
			nativeAd.NativeAdDidLoad = delegate {
				EasyMonetizer.ShowMessage ("Facebook Native ad loaded.");
				isNativeAdLoaded = true;
			};


			nativeAd.NativeAdDidDownloadMedia = delegate {
				EasyMonetizer.ShowMessage ("Facebook Native ad media downloaded.");
			};


			nativeAd.NativeAdDidFailWithError = delegate(string error) {
				EasyMonetizer.ShowMessage ("Facebook Native ad failed to load with error: " + error);
			};


			nativeAd.NativeAdWillLogImpression = delegate {
				EasyMonetizer.ShowMessage ("Facebook Native ad logged impression.");
			};


			nativeAd.NativeAdDidClick = delegate {
				EasyMonetizer.ShowMessage ("Facebook Native ad clicked.");
			};
		}

		void CreateNativeAd()
		{
			EasyMonetizer.ShowMessage ("Setting Up Facebook Native ad.");
			// The media view, call-to-action button and icon are registered as clickable areas
			// before the text fields are copied from the ad. This needs NativeAdDidLoad to have
			// fired, which ShowNativeAd checks.
			nativeAd.RegisterGameObjectsForInteraction ((RectTransform)nativeAdLogic.NativeUI.mediaView.transform, (RectTransform)nativeAdLogic.NativeUI.callToActionButton.transform, (RectTransform)nativeAdLogic.NativeUI.iconImage.transform);
			nativeAdLogic.adChoices.SetAd (nativeAd);
			nativeAdLogic.NativeUI.advertiserName.text = nativeAd.AdvertiserName;
			nativeAdLogic.NativeUI.socialContext.text = nativeAd.SocialContext;
			nativeAdLogic.NativeUI.body.text = nativeAd.Body;
			nativeAdLogic.NativeUI.sponsored.text = nativeAd.SponsoredTranslation;
			nativeAdLogic.NativeUI.callToActionButton.GetComponentInChildren<Text>().text = nativeAd.CallToAction;
			nativeAdLogic.NativeCanvas.interactable = true;
			nativeAdLogic.NativeCanvas.alpha = 1;
			nativeAdLogic.NativeCanvas.blocksRaycasts = true;
		}
	}
}
