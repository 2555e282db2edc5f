using UnityEngine;

/*
 * This class manages and handles the consent flow in the prefab
 * and sets the initial status. 
 * 
 * */
public class EM_PrivacyConsent : MonoBehaviour
{
    //Reference to the dialogue UI
    private GameObject ConsentDialogue;

    //Reference to the dialogues button click events script
    private ConsentDialogue _consent;


    /// <summary>
    /// Must run before consent is read. If the prefab is not found at this Resources path,
    /// ConsentDialogue is null and the next line throws.
    /// </summary>
    public void InitializeConsent()
    {
        ConsentDialogue = Instantiate(Resources.Load("BrireLio/EasyMonetizer/Privacy/Prefabs/Consent-Dialogue"), transform) as GameObject;
        _consent = ConsentDialogue.GetComponent<ConsentDialogue>();
        _consent._Privacy = this;


        //Check if GDPR Consent is given
        if (PlayerPrefs.HasKey("ConsentGiven") == true)
        {
            // 2 means asked but not answered, so the dialog keeps coming back until the player
            // picks an option.
            if (PlayerPrefs.GetInt("ConsentGiven") == 2)
            {
                //Send request
                ShowConsent();
            }
            else
            {
                //It is already given
                HideConsent();
            }
        }
        else
        {
            // On first run, consent is marked unanswered and the player is asked.
            PlayerPrefs.SetInt("ConsentGiven", 2);
            //Send request
            ShowConsent();
        }
    }


    /*
   * Method to return the state of given consent
   * */
    public bool GetConsentGivenValue()
    {
        // Only 1 counts as consent. A value of 0 or 2, or a missing key, gives false.
        if (PlayerPrefs.GetInt("ConsentGiven") == 0)
        {
            return false;

        }
        else if (PlayerPrefs.GetInt("ConsentGiven") == 1)
        {
            return true;
        }

        //This value is unknown and not given
        return false;
    }

    /*
     * Method to activate the GDPR dialogue
     *
     * */
    public void ShowConsent()
    {
        ConsentDialogue.SetActive(true);
    }

    /*
    * Method to hide the GDPR dialogue
    * 
    * */
    public void HideConsent()
    {
        // The SDK is started only once. A later hide does not send a changed answer to an SDK that
        // is already running.
        ConsentDialogue.SetActive(false);

        //Continue with or start EasyMonetizerSDK
        if (BrireLio.EasyMonetizer.EasyMonetizer.Instance.IsInitialized() == false)
        {
            BrireLio.EasyMonetizer.EasyMonetizer.Instance.InitializeEM(GetConsentGivenValue());
        }
    }

}
