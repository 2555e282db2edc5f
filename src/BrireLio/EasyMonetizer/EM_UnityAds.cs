/*
 * Routes ad calls to Unity's Monetization API by placement name: "video" for interstitials,
 * "rewardedVideo" for rewarded videos and "banner" for banner checks. InitializeNetwork sends the
 * GDPR consent as metadata before Initialize. Test mode is passed to the SDK rather than swapping
 * IDs. Loading is left to the SDK, and each check only asks whether its placement is ready.
 */
using UnityEngine;
using UnityEngine.Monetization;

namespace BrireLio.EasyMonetizer{
	public class EM_UnityAds : MonoBehaviour {

		UnityAdsIDs AdIDs;

		bool testMode;

		public void InitializeNetwork(UnityAdsIDs IDs, bool consent){
			EasyMonetizer.ShowMessage("Setting up UnityAds !");
			AdIDs = IDs;
			testMode = EMSettings.IsTestModeEnabled ();

			// The consent metadata is set before Initialize, and its value is the bool's text,
			// "True" or "False".
			MetaData gdprMetaData = new MetaData("gdpr");
			gdprMetaData.Set("consent", consent.ToString());
			Monetization.SetMetaData(gdprMetaData);

			Monetization.Initialize (AdIDs.AppID, testMode);
		}

		public bool CheckBannerAdAvailability(){
			return Monetization.IsReady("banner");
		}



		public bool CheckInterstitialAdAvailability(){
			return Monetization.IsReady ("video");
		}


		public bool CheckRewardedVideoAdAvailability(){
			return Monetization.IsReady ("rewardedVideo");
		}


		public bool ShowBannerAd(){
			if (CheckBannerAdAvailability ()) {
				return true;
			} else {
				return false;
			}
		}


		public void HideBannerAd(){
		}

		public bool ShowInterstitialAd()
		{
			if (CheckInterstitialAdAvailability()) {
				ShowAdPlacementContent adContent = Monetization.GetPlacementContent("video") as ShowAdPlacementContent;

				if (adContent != null)
				{
					adContent.Show();
					EasyMonetizer.ShowMessage ("Displaying UnityAds Interstitial.");
				}

				return true;
			} else {
				return false;
			}
		}


		public bool ShowRewardedVideoAd()
		{
			if (CheckRewardedVideoAdAvailability()) {
				ShowAdPlacementContent adContent = Monetization.GetPlacementContent("rewardedVideo") as ShowAdPlacementContent;

				if (adContent != null)
				{
					adContent.Show(HandleShowResult);
					EasyMonetizer.ShowMessage ("Displaying UnityAds Rewarded Video.");
				}

				return true;
			} else {
				return false;
			}
		}


		/// <summary>
		/// Only Finished grants the reward, reported to the EasyMonetizer component as "UnityAds";
		/// skipped and failed results just log.
		/// </summary>
		void HandleShowResult(ShowResult result)
		{
			switch (result)
			{
			case ShowResult.Finished:
				EasyMonetizer.ShowMessage("Unity Ads: Video was completed.");
				gameObject.GetComponent<EasyMonetizer>().RewardedVideoCompleteCallBack("UnityAds");
				break;
			case ShowResult.Skipped:
				EasyMonetizer.ShowMessage("Unity Ads: Video was skipped.");
				break;
			case ShowResult.Failed:
				EasyMonetizer.ShowMessage("Unity Ads: Video failed to show.");
				break;
			}
		}
	}
}
