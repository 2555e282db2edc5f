/*
 * Runs one interstitial ad after it appears. ShowAd pauses audio, reports the impression and,
 * after dismissButtonDelay seconds, slows game time almost to a stop and shows the dismiss button.
 * DismissAd undoes both, fires the animator's DismissAd trigger, clears the handler's ready flag
 * and asks it to load the next interstitial. DestroyAd then frees the ad sprite and removes the
 * whole hierarchy.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using BrireLio.EasyMonetizer;

public class InterstitialAdFunctionality : MonoBehaviour
{
    [SerializeField]
    private Animator adAnim;

    [SerializeField]
    private GameObject dismissButton;

    [SerializeField]
    private float dismissButtonDelay;

    private void Awake()
    {
        // Keeps the ad alive across scene loads until DestroyAd destroys the root object.
        DontDestroyOnLoad(transform.parent.gameObject);
    }

    public void ShowAd()
    {
        AudioListener.pause = true;
        EasyMonetizer.Instance.RavenInterstitialShownEvent(RavenAdsHandler.Instance.GetApplicationName(), Application.platform.ToString());
        StartCoroutine(ActivateDismissButton());
    }

    IEnumerator ActivateDismissButton()
    {
        yield return new WaitForSeconds(dismissButtonDelay);
        Time.timeScale = 0.00001f;
        dismissButton.SetActive(true);
    }

    public void DismissAd()
    {
        Time.timeScale = 1;
        AudioListener.pause = false;
        adAnim.SetTrigger("DismissAd");
        // Clears the ready flag before loading, so the used interstitial is not shown again.
        RavenAdsHandler.Instance.IsInterstitialReady = false;
        RavenAdsHandler.Instance.LoadInterstitial();
    }

    public void DestroyAd()
    {
        Destroy(GetComponent<Image>().sprite);
        Resources.UnloadUnusedAssets();
        Destroy(transform.root.gameObject);
    }

    private void ShowAdBackground()
    {
        transform.GetComponent<Image>().enabled = true;
    }

    public void OpenStoreLink()
    {
        EasyMonetizer.Instance.RavenInterstitialClickeEvent(RavenAdsHandler.Instance.GetApplicationName(), Application.platform.ToString());
        Application.OpenURL(RavenAdsHandler.Instance.InterstitialStoreLink());
    }
}
