/*
 * Public wrappers, suited to UI button events, forward each ad request unchanged to the
 * EasyMonetizer singleton. While it is enabled, the component also listens for the completion of a
 * rewarded video.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using BrireLio.EasyMonetizer;
public class EMDemo : MonoBehaviour {

	void OnEnable()
	{        
		// The event is reached through the type, so it outlives this component. The matching
		// removal in OnDisable stops a disabled or destroyed demo from still getting callbacks,
		// and it prevents a double subscription when the demo is enabled again.
		EasyMonetizer.OnRewardedVideoCompleted += RewardedVideoCompleted;
	}
    public void ShowPrivacyConsent()
    {
        EasyMonetizer.Instance.ShowConsentDialogue();
    }

    void OnDisable()
	{        
		EasyMonetizer.OnRewardedVideoCompleted -= RewardedVideoCompleted;
	}
	
	void RewardedVideoCompleted()
	{
		Debug.Log ("Rewarded video call back Received. You can give your rewards here !");
	}
	 
	/// <summary>
	/// The index is passed on as it is. EasyMonetizer decides how the index is used.
	/// </summary>
	public void ShowBannerAd(int index)
	{ 
		EasyMonetizer.Instance.ShowBannerAd (index);
	}	

	public void HideBannerAd()
	{ 
		EasyMonetizer.Instance.HideBannerAd ();
	}

	public void ShowInterstitialAd(int index)
	{ 
		EasyMonetizer.Instance.ShowInterstitialAd (index);
	}

	public void ShowRewardedVideoAd(int index)
	{ 
		EasyMonetizer.Instance.ShowRewardedVideoAd (index);
	}

	public void ShowNativeAd(int index)
	{ 
		EasyMonetizer.Instance.ShowNativeAd (index);
	}

	public void HideNativeAd()
	{ 
		EasyMonetizer.Instance.HideNativeAd ();
	}

	public void ShowRavenIconAd()
	{ 
		EasyMonetizer.Instance.ShowRavenIconAd ();
	}

	public void HideRavenIconAd()
	{ 
		EasyMonetizer.Instance.HideRavenIconAd ();
	}

	public void ShowRavenInterstitialAd()
	{ 
		EasyMonetizer.Instance.ShowRavenInterstitialAd ();
	}

	public void ShowHeyzapInterstitialAd()
	{ 
		EasyMonetizer.Instance.ShowHeyzapInterstitialAd ();
	}

	public void ShowRavenNativeAd()
	{ 
		EasyMonetizer.Instance.ShowRavenNativeAd ();
	}

	public void HideRavenNativeAd()
	{ 
		EasyMonetizer.Instance.HideRavenNativeAd ();
	}

	public void ReloadScene()
	{ 
		// Reloads the current scene from its build index.
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
	}
}
