/*
 * Click handler for a native ad: reports the click with the native ad's app name and platform,
 * then opens its store link.
 */
using UnityEngine;
using BrireLio.EasyMonetizer;

public class NativeAdFunctionality : MonoBehaviour
{
    public void OpenStoreLink()
    {
        EasyMonetizer.Instance.RavenNativeAdClickeEvent(RavenAdsHandler.Instance.NativeAdAppName(), Application.platform.ToString());
        Application.OpenURL(RavenAdsHandler.Instance.NativeAdStoreLink());
    }
}
