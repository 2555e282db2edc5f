/*
 * Bridges EMSettings to the RavenAdsHandler singleton. InitializeRavenAds adds the handler to this
 * GameObject and passes it the log flag, signature, brand and icon position. Every other method
 * forwards to RavenAdsHandler.Instance. When no user signature is set, initialization is skipped
 * and an error is logged.
 */
using UnityEngine;
using BrireLio.EasyMonetizer;

public class EM_RavenAds : MonoBehaviour {

	bool ShowLogs;
	string UserSignature;
	BrandNames Brand;
	IconPosition Position;
	bool adAvailability;

	public void InitializeRavenAds(){
		if (EMSettings.GetUserSignature () != string.Empty) {
			gameObject.AddComponent<RavenAdsHandler>();
			UserSignature = EMSettings.GetUserSignature ();
			ShowLogs = EMSettings.IsShowLogsEnabled();
			Position = EMSettings.GetRavenIconPosition ();
			Brand = EMSettings.GetProjectBrand ();
		
			RavenAdsHandler.Instance.Initialize (ShowLogs, UserSignature, Brand, Position);
		} else {
			Debug.LogError ("EasyMonetizer: Failed to Initialize RaveAds. No signature provided in EMSettings.");
		}

	}

	/// <summary>
	/// When no icon ad is available, a fail-over icon is shown instead, and the result is still
	/// false.
	/// </summary>
	public bool ShowRavenIcon(){
		if (RavenAdsHandler.Instance.IsIconAdAvailable ()) {
			RavenAdsHandler.Instance.ShowIconAd ();
			return true;
		} else {
			RavenAdsHandler.Instance.ShowFailOverIcon ();
			return false;
		}
	}

	public void DestroyIcon(){
		RavenAdsHandler.Instance.DestroyIcon ();
	}

	public bool ShowRavenInterstitial(){
		if (RavenAdsHandler.Instance.IsInterstitialAdAvailable ()) {
			RavenAdsHandler.Instance.ShowInterstitialAd ();
			return true;
		} else {
			return false;
		}
	}

	public bool ShowRavenNativeAd(){
		if (RavenAdsHandler.Instance.ShowNativeAd ()) {
			return true;
		} else {
			return false;
		}
	}

	public void HideRavenNativeAd(){
		RavenAdsHandler.Instance.HideNativeAd ();
	}
}
