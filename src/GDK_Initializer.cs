/*
 * Survives scene loads and runs two independent POST requests at start. Each request sends the
 * user signature, bundle id and platform, and the status request also sends the app version. The
 * status request sets the global ad flags and, on success, chains a per-scene ad sequence request;
 * that request destroys this object once its sequences are applied. The network sequence request
 * runs once and replaces the banner, interstitial, rewarded video and native ad network sequences.
 * Network errors on the two status requests start a retry after FetchDelay seconds with no limit;
 * the network sequence request never retries.
 */
using UnityEngine;
using System.Collections;
using BrireLio.EasyMonetizer;

public class GDK_Initializer : MonoBehaviour {

	#region Declarations

	/// <summary>
	/// Seconds to wait before a retry after a network error, used by FetchServerStatus and
	/// FetchSceneAdStatus.
	/// </summary>
	float FetchDelay = 60f;

	#endregion

		#region Components

	private void Start(){
		DontDestroyOnLoad (this.gameObject);
		// Both coroutines start in the same frame and run concurrently; neither waits for the
		// other's result.
		StartCoroutine (FetchServerStatus(0f));
		StartCoroutine (FetchNetworkAdSequences (0f));
	}

	#endregion

		#region  Methods

	IEnumerator FetchServerStatus(float WaitTime){
		yield return new WaitForSeconds (WaitTime);
		// These defaults are set before the request, so if it fails or reports no record, ads stay
		// enabled and cross promo stays disabled.
		GDKSettings.SetAdvertisementsEnabled (true);
		GDKSettings.SetCrossPromoEnabled (false);
		WWWForm form = new WWWForm ();
		form.AddField ("signature", GDKSettings.GetUserSignature());
		form.AddField ("bundleId", Application.identifier);
		form.AddField ("version", Application.version);
		form.AddField ("platform", GDKSettings.GetCurrentPlatform());
		WWW www = new WWW (GetServerURL (), form);
		yield return www;

		if (!string.IsNullOrEmpty (www.error)) {
			Debug.LogError ("**** Fetch Failed. Check internet Connection **** ERROR:" + www.error);
			// The retry runs as a new coroutine; this one still falls through and disposes its own
			// request.
			StartCoroutine (FetchServerStatus(FetchDelay));
		} else {
			// Any body containing "Invalid" counts as no record and is only logged, with no retry
			// and no scene request.
			if (www.text.Contains ("Invalid")) {
				Debug.LogError ("No record found for specified bundle ID:" + www.text);
			} else {
				// The server sends ints, which Convert.ToBoolean maps as 0 to false and any
				// nonzero value to true, e.g. showAds 2 enables ads.
				AdStatus ADStatus = JsonUtility.FromJson<AdStatus>(www.text);
				GDKSettings.SetAdvertisementsEnabled (System.Convert.ToBoolean (ADStatus.showAds));
				GDKSettings.SetCrossPromoEnabled (System.Convert.ToBoolean (ADStatus.showCrossPromoAds));
				EMSettings.SetTestMode (System.Convert.ToBoolean (ADStatus.testAds));
				StartCoroutine (FetchSceneAdStatus (0f));
			}
		}
		www.Dispose ();
	}


	/// <summary>
	/// JSON shape of the status reply; JsonUtility fills fields whose names match the keys, and a
	/// missing key leaves 0, which later reads as false.
	/// </summary>
	[System.Serializable]
	public class AdStatus {
		public int showAds;
		public int showCrossPromoAds;
		public int testAds;
	}

	IEnumerator FetchSceneAdStatus(float WaitTime){
		yield return new WaitForSeconds (WaitTime);
		WWWForm form = new WWWForm ();
		form.AddField ("signature", GDKSettings.GetUserSignature());
		form.AddField ("bundleId", Application.identifier);
		form.AddField ("platform", GDKSettings.GetCurrentPlatform());
		WWW www = new WWW (GetSceneAdStatusURL(), form);
		yield return www;

		if (!string.IsNullOrEmpty (www.error)) {
			Debug.LogError ("**** Fetch Failed. Check internet Connection ** ERROR:" + www.error);
			StartCoroutine (FetchSceneAdStatus(FetchDelay));
		} else {
			if (www.text.Contains ("Invalid") || www.text.Contains("No Data Synced")) {
				Debug.LogError ("No record found for specified bundle ID on current platform:" + www.text);
			} else {
				// A body of five characters or fewer is logged as inconsistent; the object is then
				// neither destroyed nor retried.
				if (www.text.Length > 5) {
					SelectiveAdSequenceClass[] seqClass = JsonHelper.FromJson<SelectiveAdSequenceClass>(www.text);
					for(int i = 0; i < seqClass.Length; i++)
					{
						GDKSettings.SetAdvertisementSequence (seqClass[i].sceneName, System.Convert.ToBoolean (seqClass[i].useIt), (AdTypes)seqClass[i].adType);
					}
					// Destroying the object stops every coroutine still running on it, including
					// FetchNetworkAdSequences if its reply has not arrived.
					Destroy (this.gameObject);
				} else {
					Debug.LogError ("Inconsistent Data Returned.");
				}
			}
		}
		www.Dispose ();
	}

	/// <summary>
	/// One per-scene entry; adType is cast straight to AdTypes, so it must match that enum's
	/// underlying values.
	/// </summary>
	[System.Serializable]
	public class SelectiveAdSequenceClass{
		public int useIt;
		public string sceneName;
		public int adType;
	}

	IEnumerator FetchNetworkAdSequences(float WaitTime){
		yield return new WaitForSeconds (WaitTime);
		WWWForm form = new WWWForm ();
		form.AddField ("signature", GDKSettings.GetUserSignature());
		form.AddField ("bundleId", Application.identifier);
		form.AddField ("platform", GDKSettings.GetCurrentPlatform());
		WWW www = new WWW (GetNetworkSequenceURL(), form);
		yield return www;

		if (!string.IsNullOrEmpty (www.error)) {
			// No retry here, so after a network error the sequences keep whatever EMSettings
			// already holds.
			Debug.LogError ("Please check you internet connection and try again :" + www.error);
		} else {
			if (www.text.Contains ("No game") || www.text.Contains ("Invalid")) {
				Debug.LogError ("Request Failed: " + www.text);
			} else {
				// Existing sequences are cleared before the overrides, so the reply replaces
				// rather than merges; this clear happens even when the parsed array is empty.
				EMSettings.ResetNetworkSequences ();
				NetworkAdData[] AdData = JsonHelper.FromJson<NetworkAdData>(www.text);
				for (int i = 0; i < AdData.Length; i++) {
					// AdType is compared exactly and case-sensitively with the enum names; an
					// entry that matches no name is skipped.
					if (AdData[i].AdType.Equals (NetworkAdType.Banner.ToString ())) {
						EMSettings.OverridBannerNetworkSequence (System.Convert.ToBoolean (AdData [i].Alt), AdData [i].AdIndex, AdData [i].PrimaryValue, AdData [i].SecondaryValue);
					}
					if (AdData[i].AdType.Equals (NetworkAdType.Interstitial.ToString ())) {
						EMSettings.OverrideInterstitialNetworkSequence (System.Convert.ToBoolean (AdData [i].Alt), AdData [i].AdIndex, AdData [i].PrimaryValue, AdData [i].SecondaryValue);
					}
					if (AdData[i].AdType.Equals (NetworkAdType.RewardedVideo.ToString ())) {
						EMSettings.OverrideRewardedVideoNetworkSequence (System.Convert.ToBoolean (AdData [i].Alt), AdData [i].AdIndex, AdData [i].PrimaryValue, AdData [i].SecondaryValue);
					}
					if (AdData[i].AdType.Equals (NetworkAdType.NativeAd.ToString ())) {
						EMSettings.OverrideNativeAdNetworkSequence (System.Convert.ToBoolean (AdData [i].Alt), AdData [i].AdIndex, AdData [i].PrimaryValue, AdData [i].SecondaryValue);
					}
				}
			}
		}
		www.Dispose ();
	}

	[System.Serializable]
	public class NetworkAdData{
		public string AdType;
		public int AdIndex;
		public int PrimaryValue;
		public int SecondaryValue;
		public int Alt;
	}


	string GetServerURL(){
		return ("https://adconfig.example/products/easypromoter/files/gameAdVarStatus.php");
	}

	string GetNetworkSequenceURL(){
		return ("https://adconfig.example/products/easypromoter/files/getNetworkData.php");
	}

	string GetSceneAdStatusURL(){
		return ("https://adconfig.example/products/easypromoter/files/fetchSelectiveSequenceAdStatus.php");
	}

	#endregion

}
