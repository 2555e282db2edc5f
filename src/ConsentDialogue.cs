/*
 * Button handlers for the consent dialogue. EM_PrivacyConsent creates the dialogue and sets
 * _Privacy. ConsentOptions saves the player's choice and closes the dialogue, and OpenPrivacyURL
 * opens a privacy page picked by project brand and app identifier.
 */
using BrireLio.EasyMonetizer;
using UnityEngine;

/*
 * This class displays the UI and takes over based on user input.
 * 
 * */
public class ConsentDialogue : MonoBehaviour
{
    /// <summary>
    /// Assigned by EM_PrivacyConsent.InitializeConsent right after the dialogue is instantiated;
    /// ConsentOptions needs it.
    /// </summary>
    public EM_PrivacyConsent _Privacy;

    /// <summary>
    /// Stored under ConsentGiven. EM_PrivacyConsent reads 1 as given and any other value as not
    /// given, and 2 shows the dialogue again on the next start. HideConsent then starts
    /// EasyMonetizer if it is not yet initialized.
    /// </summary>
    public void ConsentOptions(int consent)
    {
        PlayerPrefs.SetInt("ConsentGiven", consent);
        _Privacy.HideConsent();
    }

    public void OpenPrivacyURL()
    {
        BrandNames currentBrand = EMSettings.GetProjectBrand();

        // For each brand, one page opens when Application.identifier contains the brand's
        // substring and another opens otherwise; a brand with no case opens nothing.
        switch (currentBrand)
        {
            case BrandNames.ObleRix:
                if (Application.identifier.Contains("soltavex"))
                {
                    Application.OpenURL("http://publisher-a.example/privacy.html");
                }
                else
                {
                    Application.OpenURL("http://publisher-b.example/privacy.html");
                }
                break;

            case BrandNames.QuavoTix:
                if (Application.identifier.Contains("galvotor"))
                {
                    Application.OpenURL("http://publisher-c.example/privacy.html");
                }
                else
                {
                    Application.OpenURL("http://publisher-d.example/privacy.html");
                }
                break;

            case BrandNames.IxdaVo:
                if (Application.identifier.Contains("pribevia"))
                {
                    Application.OpenURL("http://publisher-e.example/privacy.html");
                }
                else
                {
                    Application.OpenURL("http://publisher-f.example/Privacy.html");
                }
                break;
        }
    }

}
