/*
 * Wraps the AdColony SDK for a single interstitial zone. InitializeNetwork sets the GDPR options
 * and configures the SDK. The configuration-completed handler then either marks the wrapper
 * configured and requests an interstitial, or calls InitializeNetwork again. A requested ad
 * arrives through the OnRequestInterstitial handler, which stores it in InterstitalAd. The check
 * and show methods treat a null field as no ad and fall back to RequestInterstitialAd, which in
 * turn falls back to configuring while isConfigured is false. Opening or expiring an ad requests
 * the next one.
 */
using System;
using System.Collections.Generic;
using AdColony;
using UnityEngine;

namespace BrireLio.EasyMonetizer{
	public class EM_AdColony : MonoBehaviour {
		AdColonyIDs AdIDs;

		AdColony.InterstitialAd InterstitalAd;

		bool isConfigured;
		bool consentGiven;
		bool delegatesSet;

		/// <summary>
		/// The consent is kept in consentGiven and the IDs in AdIDs because the retry paths call
		/// InitializeNetwork again with both.
		/// </summary>
		public void InitializeNetwork(AdColonyIDs IDs, bool consent){
			consentGiven = consent;

			if (!delegatesSet) {
				SetupDelegates();
				delegatesSet = true;
			}

			if (EMSettings.IsTestModeEnabled())
				AdIDs = new AdColonyIDs("app185a7e71e1714831a49ec7", "vzb6c72c3b512b4c76e894d0");
			else
				AdIDs = IDs;
			
			EasyMonetizer.ShowMessage("Setting up AdColony !");

			AdColony.AppOptions appOptions = new AdColony.AppOptions ();
			appOptions.GdprRequired = true;


			// AdColony receives consent as a string, "1" when given and "0" when not, and GDPR is
			// marked as required either way.
			if (consentGiven)
				appOptions.GdprConsentString = "1";
			else
				appOptions.GdprConsentString = "0";

			appOptions.AdOrientation = AdColony.AdOrientationType.AdColonyOrientationAll;

			// Only the interstitial zone is passed to Configure, and it is the only zone
			// RequestInterstitialAd ever asks for.
			string[] zoneIds = { AdIDs.InterstitalZoneID };

			AdColony.Ads.Configure (AdIDs.AppID, appOptions, zoneIds);
		}

		public bool CheckInterstitialAdAvailability(){
			if (InterstitalAd == null) {
				RequestInterstitialAd ();
				return false;
			}

			return true;
		}


		public bool ShowInterstitialAd()
		{
			if (InterstitalAd != null) {
				AdColony.Ads.ShowAd (InterstitalAd);
				EasyMonetizer.ShowMessage ("Displaying AdColony Interstitial.");
				return true;
			}


			RequestInterstitialAd();
			return false;
		}


		void RequestInterstitialAd()
		{
			if (isConfigured) {
				// Clearing the stored ad first makes both check and show report no ad until
				// OnRequestInterstitial delivers the new one.
				InterstitalAd = null;

				AdColony.AdOptions options_ = new AdColony.AdOptions ();
				options_.ShowPrePopup = true;
				options_.ShowPostPopup = true;

				AdColony.Ads.RequestInterstitialAd (AdIDs.InterstitalZoneID, options_);
			} else
				InitializeNetwork (AdIDs, consentGiven);
		}



		void SetupDelegates(){
			// SetupDelegates runs on the first InitializeNetwork call only: a failed
			// configuration calls InitializeNetwork again, and a retry must not add another copy
			// of every handler.
			AdColony.Ads.OnConfigurationCompleted += delegate (List<AdColony.Zone> zones_) {
				if(zones_ != null && zones_.Count > 0)
				{
					EasyMonetizer.ShowMessage("AdColony Configured !");
					isConfigured = true;
					RequestInterstitialAd ();
				} else {
					EasyMonetizer.ShowWarning ("AdColony Configuration Failed !");
					isConfigured = false; 
					InitializeNetwork (AdIDs, consentGiven);
				}
			};
			AdColony.Ads.OnRequestInterstitial += delegate(AdColony.InterstitialAd ad_)
			{
				EasyMonetizer.ShowMessage("AdColony.Ads.OnRequestInterstitial called" + ad_.ZoneId);
				InterstitalAd = ad_;
			};

			AdColony.Ads.OnOpened += delegate(AdColony.InterstitialAd ad_)
			{
				EasyMonetizer.ShowMessage("AdColony.Ads.OnOpened called");
				RequestInterstitialAd ();
			};

			AdColony.Ads.OnExpiring += delegate(AdColony.InterstitialAd ad_)
			{
				EasyMonetizer.ShowMessage("AdColony.Ads.OnExpiring called");
				RequestInterstitialAd ();
			};

			AdColony.Ads.OnIAPOpportunity += (InterstitialAd ad_, string iapProductId_, AdsIAPEngagementType engagement_) =>
				Debug.Log("AdColony.Ads.OnIAPOpportunity called");

			AdColony.Ads.OnCustomMessageReceived += (string type, string message) =>
				Debug.Log(String.Format("AdColony.Ads.OnCustomMessageReceived called\n\ttype: {0}\n\tmessage: {1}", type, message));
		}
	}
}
