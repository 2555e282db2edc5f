/*
 * Drives Google Mobile Ads banner, interstitial and rewarded-video units behind check, show and
 * hide calls. InitializeNetwork must run first: it picks the IDs, initializes the SDK, fixes
 * banner size and position from EMSettings, and starts a request per format. Each request builds a
 * fresh AdRequest carrying the npa extra from ConsentAvailable. A check or show that finds no
 * loaded ad starts a new request and returns false. Closing an interstitial or earning a video
 * reward triggers the next request.
 */
using System;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;
using UnityEngine;
using UnityEngine.UI;


namespace BrireLio.EasyMonetizer{
	public class EM_AdMob : MonoBehaviour {

		AdMobIDs AdIDs;

		AdSize BannerSize;
		AdPosition BannerPosition;

		BannerView bannerAd;

		InterstitialAd interstitialAd;

		RewardBasedVideoAd rewardVideoAd;

		bool testMode;

		int ConsentAvailable;

		public void InitializeNetwork(AdMobIDs IDs, bool consent){
			EasyMonetizer.ShowMessage("Setting up AdMob !");

			testMode = EMSettings.IsTestModeEnabled();

			// Sent as the "npa" (non-personalized ads) request extra on every ad request: 0 when
			// the user consented, 1 when not.
			if (consent)
				ConsentAvailable = 0;
			else
				ConsentAvailable = 1;
				
			if(testMode)
				AdIDs = new AdMobIDs(string.Empty, "ca-app-pub-3940256099942544/6300978111", "ca-app-pub-3940256099942544/1033173712", "ca-app-pub-3940256099942544/5224354917", "ca-app-pub-3940256099942544/2247696110");
			else
				AdIDs = IDs;
			
			MobileAds.Initialize (AdIDs.AppID);

			SetBannerSizeAndPosition ();

			RequestBannerAd ();
			RequestInterstitialAd ();
			// Rewarded video is skipped when its unit ID is empty, leaving rewardVideoAd null, so
			// its check and show then report no ad.
			if(AdIDs.RewardedVideoAdUnit != string.Empty)
				RequestRewardedVideoAd ();
		}

		/// <summary>
		/// Only tests that a BannerView exists; RequestBannerAd assigns one synchronously, so after
		/// initialization this returns true even before the load finishes.
		/// </summary>
		public bool CheckBannerAdAvailability(){
			if (bannerAd == null) {
				RequestBannerAd ();
				return false;
			}

			return true;
		}


		public bool CheckInterstitialAdAvailability(){
			if (!interstitialAd.IsLoaded ()) {
				RequestInterstitialAd ();
				return false;
			}

			return true;
		}


		public bool CheckRewardedVideoAdAvailability(){
			if (rewardVideoAd == null)
				return false;

			if (!rewardVideoAd.IsLoaded ()) {
				RequestRewardedVideoAd ();
				return false;
			}

			return true;
		}

		public bool ShowBannerAd(){
			if (bannerAd != null) {
				bannerAd.Show ();
				return true;
			}


			RequestBannerAd ();
			return false;
		}

		/// <summary>
		/// Hiding destroys the banner and at once builds a replacement, which RequestBannerAd
		/// leaves hidden until ShowBannerAd.
		/// </summary>
		public void HideBannerAd(){
			if (bannerAd != null) {
				bannerAd.Destroy ();
				RequestBannerAd ();
			}
		}

		public bool ShowInterstitialAd()
		{
			if (interstitialAd.IsLoaded()) {
				interstitialAd.Show ();
				return true;
			}


			RequestInterstitialAd();
			return false;
		}


		public bool ShowRewardedVideoAd()
		{
			if (rewardVideoAd == null)
				return false;

			if (rewardVideoAd.IsLoaded()) {
				rewardVideoAd.Show ();
				return true;
			}


			RequestRewardedVideoAd();
			return false;
		}

		/// <summary>
		/// Hide runs right after LoadAd, so loading never puts a banner on screen; only
		/// ShowBannerAd reveals it.
		/// </summary>
		void RequestBannerAd(){
			EasyMonetizer.ShowMessage ("AdMob: Requesting Banner Ad.");
			bannerAd =  new BannerView (AdIDs.BannerAdUnit, BannerSize, BannerPosition);

			AdRequest request = new AdRequest.Builder ()
				.AddExtra ("npa", ConsentAvailable.ToString ())
				.Build ();

			bannerAd.LoadAd (request);

			bannerAd.Hide ();
		}

		void RequestInterstitialAd(){
			EasyMonetizer.ShowMessage ("AdMob: Requesting Interstitial Ad.");
			// The ad it replaces, loaded or not, is destroyed first.
			if (interstitialAd != null)
				interstitialAd.Destroy ();
			interstitialAd = new InterstitialAd(AdIDs.InterstitalAdUnit);

			AdRequest request = new AdRequest.Builder ()
				.AddExtra ("npa", ConsentAvailable.ToString ())
				.Build ();
			
			interstitialAd.LoadAd(request);
			// The close handler is attached to each new instance, and HandleInterstitialClosed
			// detaches it from the closed one before requesting again.
			interstitialAd.OnAdClosed += HandleInterstitialClosed;
		}


		void RequestRewardedVideoAd(){
			EasyMonetizer.ShowMessage ("AdMob: Requesting Rewarded Video Ad.");
			// The rewarded-video object is a shared singleton, so the handler is removed before it
			// is added: repeated requests keep one subscription instead of stacking rewards.
			rewardVideoAd = RewardBasedVideoAd.Instance;

			AdRequest request = new AdRequest.Builder ()
				.AddExtra ("npa", ConsentAvailable.ToString ())
				.Build ();

			rewardVideoAd.LoadAd (request, AdIDs.RewardedVideoAdUnit);

			rewardVideoAd.OnAdRewarded -= HandleRewardBasedVideoRewarded;
			rewardVideoAd.OnAdRewarded += HandleRewardBasedVideoRewarded;
		}

		void SetBannerSizeAndPosition(){
			switch (EMSettings.FetchBannerPosition ()) {
			case BannerPositions.TOP:
				BannerPosition = AdPosition.Top;
				break;

			case BannerPositions.BOTTOM:
				BannerPosition = AdPosition.Bottom;
				break;
			}

			switch (EMSettings.FetchBannerSize ()) {
			case BannerSizes.SMART:
				BannerSize = AdSize.SmartBanner;
				break;

			case BannerSizes.STANDARD:
				BannerSize = AdSize.Banner;
				break;
			}
		}



		public void HandleInterstitialClosed (object sender, EventArgs args)
		{
			interstitialAd.Destroy ();
			EasyMonetizer.ShowMessage ("AdMob: Interstitial Ad Closed.");
			interstitialAd.OnAdClosed -= HandleInterstitialClosed;
			RequestInterstitialAd ();
		}

		public void HandleRewardBasedVideoRewarded (object sender, Reward args)
		{
			EasyMonetizer.ShowMessage ("AdMob: Rewarded Ad Shown.");
			// The reward is forwarded, with the network name "AdMob", to the EasyMonetizer
			// component on this GameObject; then the handler is detached and a new video
			// requested.
			gameObject.GetComponent<EasyMonetizer>().RewardedVideoCompleteCallBack("AdMob");

			rewardVideoAd.OnAdRewarded -= HandleRewardBasedVideoRewarded;
			RequestRewardedVideoAd();
		}

	}
}
