/*
 * Click handler for an icon ad: reports the click with the icon's app name and platform, then
 * opens its store link.
 */
using UnityEngine;

public class IconAdFunctionality : MonoBehaviour
{
    public void OpenStoreLink()
    {
        BrireLio.EasyMonetizer.EasyMonetizer.Instance.RavenIconClickedEvent(RavenAdsHandler.Instance.IconAppName(), Application.platform.ToString());
        Application.OpenURL(RavenAdsHandler.Instance.IconStoreLink());
    }
}
