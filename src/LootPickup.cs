using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Loot lying in a level: the player walking into it adds one of item ItemNumber to the controller's collection
/// (ItemsCollection, worth ItmClctValues), which the pawn shop sells and the inventory uses, and fills Value percent
/// of the loot bar.
/// </summary>
public class LootPickup : MonoBehaviour
{
    public int ItemNumber;
    public float Value;
    public Image LootBar;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            GameManager.Instance.GC.ItemsCollection[ItemNumber]++;
            GameManager.Instance.GC.ItmClctValues[ItemNumber] = Value;
            LootBar.fillAmount += Value / 100f;
            gameObject.SetActive(false);
        }
    }
}
