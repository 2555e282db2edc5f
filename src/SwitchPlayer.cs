/*
 * Toggles between driving CarToUse and walking when the "PlayerSwitch" or "PlayerSwitch1" button
 * is pressed. Both handlers do the same work. The car's first child being active means the player
 * is driving. Leaving the car puts the player's third child at the steering wheel, enables the
 * on-foot objects, hides the car's first child and stops the engine and controller. It also
 * freezes the rigidbody and points the minimap at the player. Entering the car reverses each step
 * and points the minimap at the car. PlayerClone is looked up by name once, at Start.
 */
using BayatGames.SaveGameFree; using BayatGames.SaveGameFree.Examples;


using UnityEngine;

public class SwitchPlayer : MonoBehaviour {

    public GameObject CarToUse;
    RCC_CarControllerV3 CarScriptRef;
    public GameObject PlayerObj;
    public GameObject PlayerClone; 
    public GameObject playerControlls; 

    // Use this for initialization
    void Start () {

        // GameObject.Find returns only active objects, so the clone must exist and be active when
        // Start runs or this stays null.
        PlayerClone = GameObject.Find("Player Character Model(Clone)");

    }

    // Update is called once per frame
    void Update () {
        // GetButtonDown is true only in the frame the button is pressed. If both buttons go down
        // in the same frame, the second block sees the state left by the first and toggles back.
        if (UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButtonDown("PlayerSwitch") && CarToUse)
        {
            print("PlayerSwitch");
            CarScriptRef = CarToUse.GetComponent<RCC_CarControllerV3>();
            if (CarToUse.transform.GetChild(0).gameObject.activeInHierarchy)
            {
                // The player is placed at the wheel before being activated, so it appears there
                // rather than at its old spot.
                PlayerObj.transform.GetChild(2).transform.position = CarScriptRef.SteeringWheel.position;
                playerControlls.SetActive(true);

                PlayerObj.SetActive(true);
                PlayerClone.SetActive(true);
                CarToUse.transform.GetChild(0).gameObject.SetActive(false);
                CarScriptRef.KillEngine();
                CarScriptRef.enabled = false;
                // Kinematic keeps physics from moving the parked car while its controller is off.
                CarToUse.GetComponent<Rigidbody>().isKinematic = true;
               
                bl_MiniMap MiniMap = FindObjectOfType<bl_MiniMap>();
                MiniMap.m_Target = PlayerObj.transform.GetChild(2).gameObject;
            }
            else
            {
                // Physics is restored before the engine starts and the controller is re-enabled.
                CarToUse.GetComponent<Rigidbody>().isKinematic = false;
                CarToUse.transform.GetChild(0).gameObject.SetActive(true);
                CarScriptRef.StartEngine();
                CarScriptRef.enabled = true;
                playerControlls.SetActive(false);
                PlayerObj.SetActive(false);
                PlayerClone.SetActive(false);
                bl_MiniMap MiniMap = FindObjectOfType<bl_MiniMap>();
                MiniMap.m_Target = CarToUse;
            }
        }

        // Same toggle as above for the second input button.
        if (UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButtonDown("PlayerSwitch1") && CarToUse)
        {
            print("PlayerSwitch1");
            CarScriptRef = CarToUse.GetComponent<RCC_CarControllerV3>();
            if (CarToUse.transform.GetChild(0).gameObject.activeInHierarchy)
            {
                PlayerObj.transform.GetChild(2).transform.position = CarScriptRef.SteeringWheel.position;
                playerControlls.SetActive(true);

                PlayerObj.SetActive(true);
                PlayerClone.SetActive(true);
                CarToUse.transform.GetChild(0).gameObject.SetActive(false);
                CarScriptRef.KillEngine();
                CarScriptRef.enabled = false;
                CarToUse.GetComponent<Rigidbody>().isKinematic = true;

                bl_MiniMap MiniMap = FindObjectOfType<bl_MiniMap>();
                MiniMap.m_Target = PlayerObj.transform.GetChild(2).gameObject;
            }
            else
            {
                CarToUse.GetComponent<Rigidbody>().isKinematic = false;
                CarToUse.transform.GetChild(0).gameObject.SetActive(true);
                CarScriptRef.StartEngine();
                CarScriptRef.enabled = true;
                playerControlls.SetActive(false);
                PlayerObj.SetActive(false);
                PlayerClone.SetActive(false);
                bl_MiniMap MiniMap = FindObjectOfType<bl_MiniMap>();
                MiniMap.m_Target = CarToUse;
            }
        }

    }

}
