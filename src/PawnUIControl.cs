/*
 * Opens the pawn shop UI when shopCheckNumber is 0, or the store UI when it is 1, as the player
 * enters; other values do nothing. On disable it hides this object's minimap item.
 */
using BayatGames.SaveGameFree; using BayatGames.SaveGameFree.Examples;


using UnityEngine;

public class PawnUIControl : MonoBehaviour {
    public GameObject PawnShopUI;
    public GameObject StoreShopeUI;
    public int shopCheckNumber;
    // Use this for initialization
    void Start () {
		
	}
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag.Equals("Player") && shopCheckNumber.Equals(0))
        {
            PawnShopUI.SetActive(true);
        }
        else if(other.tag.Equals("Player") && shopCheckNumber.Equals(1))
        {
            StoreShopeUI.SetActive(true);
        }
    }
    private void OnDisable()
    {
        // Requires a bl_MiniMapItem on this same object.
        gameObject.GetComponent<bl_MiniMapItem>().HideItem();
    }
}
