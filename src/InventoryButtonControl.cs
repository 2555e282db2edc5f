/*
 * Drives one inventory slot whose quantity label mirrors
 * GameManager.Instance.GC.ItemsCollection[ItemNumber] and is refreshed on Start and on each
 * enable. InventoryButtonFunc moves the shared SellButton under this slot. InventoryButtonPress,
 * run on that moved button, finds its slot through its ancestors and spends one item: it
 * decrements the count, updates the label and shrinks the loot bar. If the count is already zero,
 * it shows the warning panel instead.
 */
using BayatGames.SaveGameFree; using BayatGames.SaveGameFree.Examples;


using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class InventoryButtonControl : MonoBehaviour {
    public GameObject SellButton;
    public Text Quantity;
    public int ItemNumber;
    public GDK_GameController GCInstance;
    public GameObject WarningPanal; 
    public float LootItemValue;
    public Image LootBar;

    void Start()
    {
        if (Quantity)
        {
            Quantity.text = GameManager.Instance.GC.ItemsCollection[ItemNumber].ToString();
        }
    }
    private void OnEnable()
    {
        if (Quantity)
        {
            Quantity.text = GameManager.Instance.GC.ItemsCollection[ItemNumber].ToString();
        }
    }
    public void InventoryButtonFunc()
    {
        // Reparenting adds the button as the last child; index 2 assumes the slot already had two
        // children, so the moved button's anchored position is reset to zero.
        SellButton.transform.parent = gameObject.transform;
        gameObject.transform.GetChild(2).GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0,0,0);
    }
    public void InventoryButtonPress()
    {
        // GetComponentInParent starts on the grandparent itself, so the slot is expected two
        // levels above this button; e.g. a count of 3 becomes 2.
        if (GameManager.Instance.GC.ItemsCollection[transform.parent.parent.GetComponentInParent<InventoryButtonControl>().ItemNumber] > 0)
        {
            int NewValue = GameManager.Instance.GC.ItemsCollection[transform.parent.parent.GetComponentInParent<InventoryButtonControl>().ItemNumber];
            NewValue -= 1;
            GameManager.Instance.GC.ItemsCollection[transform.parent.parent.GetComponentInParent<InventoryButtonControl>().ItemNumber] = NewValue;
            // The slot's first child is expected to hold the quantity Text.
            transform.parent.parent.GetChild(0).GetComponent<Text>().text = GameManager.Instance.GC.ItemsCollection[transform.parent.parent.GetComponentInParent<InventoryButtonControl>().ItemNumber].ToString();
            // LootItemValue is read from the slot and treated as a percent; e.g. 25 lowers the
            // fill by 0.25 on this button's own LootBar.
            LootBar.fillAmount -= transform.parent.parent.GetComponentInParent<InventoryButtonControl>().LootItemValue / 100;
        }
        else
        {
            WarningPanal.SetActive(true);
        }
    }
}
