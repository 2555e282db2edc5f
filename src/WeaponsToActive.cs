/*
 * At Start, goes through the saved weapon flags. For each owned weapon, it marks the matching
 * child's WeaponBehavior as owned and shows the weapon-select button. It reports the objective
 * complete at most once, when the matching level object is active.
 */
using BayatGames.SaveGameFree; using BayatGames.SaveGameFree.Examples;


using UnityEngine;

public class WeaponsToActive : MonoBehaviour {
    private bool OneTimeCheck = true;

    public GameObject WpnSlctBtn; 

    // Use this for initialization
    void Start () {

        for (int i = 0; i < SaveData.Instance.Weapons.Count; i++)
        {
            if (SaveData.Instance.Weapons[i].Equals(true))
            {
                // Flag i maps to child i+1, so child 0 is never marked.
                transform.GetChild(i+1).GetComponent<WeaponBehavior>().haveWeapon = true;

                // The flag limits completion to one call even when several owned weapons match
                // active levels.
                if(GameManager.Instance.GC.Levels[i+1].LevelObject.activeInHierarchy && OneTimeCheck)
                {
                    OneTimeCheck = false;
                    GameManager.Instance.ObjectiveComplete();
                }

                WpnSlctBtn.SetActive(true);
            }
        }
    }

}
