/*
 * Each time the component is enabled, every object in doorWindows is set active if NeglectEffect
 * is true, and inactive otherwise.
 */
using UnityEngine;

public class OnEnableSettings : MonoBehaviour
{
    public GameObject[] doorWindows;
    public bool NeglectEffect;

    void Start()
    {

    }

    void OnEnable()
    {
        foreach (var item in doorWindows)
        {


            if (NeglectEffect)
            {

                item.SetActive(true);

            }
            else
            {
                item.SetActive(false);
            }


        }
    }

}
