/*
 * Runs a one-shot reaction when an object tagged "Player" enters this trigger. If CarLock is
 * assigned, it shows or hides that object and can move the player to TransformToBe. If ButtonAlpha
 * is assigned, it reveals that canvas group and can switch on TriggerToOnOff. If neither is
 * assigned, it reports the objective complete and hides itself. OnEnable re-arms the one-shot
 * flag, while OnTriggerExit hides the button group on every exit.
 */
using BayatGames.SaveGameFree; using BayatGames.SaveGameFree.Examples;


using UnityEngine;

public class EnterTriggerCheck : MonoBehaviour {

    /// <summary>
    /// One-shot guard: cleared on the first player entry and set again only in OnEnable, so later
    /// entries do nothing until the object is re-enabled.
    /// </summary>
    private bool OneTimeCheck = true;
    public GameObject CarLock;
    public CanvasGroup ButtonAlpha;
    public GameObject TriggerToOnOff;
    public bool Inverse;
    public Transform PlayerTransform;
    public Transform TransformToBe;

    // Use this for initialization
    void Start () {
		
	}


    private void OnEnable()
    {
        OneTimeCheck = true;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag.Equals("Player") && OneTimeCheck)
        {
            OneTimeCheck = false;
            // Unassigned or destroyed Unity objects test false, so this branch needs at least one
            // of the two references.
            if(CarLock || ButtonAlpha)
            {
                if (CarLock)
                {
                    // Non-inverse path: show the lock object, move the player, then deactivate
                    // this trigger; the ButtonAlpha block below still runs in the same call.
                    if (!Inverse)
                    {
                        if (TransformToBe)
                        {
                            print(TransformToBe.position);
                        }
                        CarLock.SetActive(true);
                        if (PlayerTransform && TransformToBe)
                        {
                            PlayerTransform.position = TransformToBe.position;
                        }
                        gameObject.SetActive(false);
                    }
                    else
                    {
                        // Inverse path keeps this trigger active, but the cleared flag still
                        // blocks repeat entries.
                        if (PlayerTransform && TransformToBe)
                        {
                            PlayerTransform.position = TransformToBe.position;
                        }
                        CarLock.SetActive(false);
                    }
                }

                // Independent of the CarLock block, so both can act on one entry when both
                // references are set.
                if (ButtonAlpha)
                {
                    ButtonAlpha.alpha = 1;
                    ButtonAlpha.interactable = true;
                    ButtonAlpha.blocksRaycasts = true;

                    if (TriggerToOnOff)
                    {
                        TriggerToOnOff.SetActive(true);
                    }
                }
            }
            else
            {
                GameManager.Instance.ObjectiveComplete();
                gameObject.SetActive(false);
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        // Not gated by the one-shot flag, so the buttons hide on every exit.
        if (other.gameObject.tag.Equals("Player"))
        {
            if (ButtonAlpha)
            {
                ButtonAlpha.alpha = 0;
                ButtonAlpha.interactable = false;
                ButtonAlpha.blocksRaycasts = false;
            }
        }
    }

}
