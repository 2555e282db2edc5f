/*
 * Sells items from one inventory slot, mirroring the slot's count from
 * GameManager.Instance.GC.ItemsCollection[ItemNumber] and showing its Price. SellButtonFunc parks
 * the shared SellButton under the chosen slot. SellButtonPress, run on that button, resolves the
 * slot through its ancestors. It adds the slot's Price to SaveData coins, refreshes the coin
 * display, saves progress, decrements the count, updates the label and shrinks the loot bar. When
 * every count reaches zero, it reports the objective complete.
 */
using BayatGames.SaveGameFree; using BayatGames.SaveGameFree.Examples;


using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SellButtonControl : MonoBehaviour {
    public GameObject SellButton;
    public Text Quantity;
    public int Price;
    public int ItemNumber;
    [HideInInspector]
    public float LootItemValue;
    public GDK_GameController GCInstance;
    public GameObject WarningPanal;
    public Text PriceText; 
    public Image LootBar;

    void Start()
    {
        if (Quantity)
        {
            Quantity.text = GameManager.Instance.GC.ItemsCollection[ItemNumber].ToString();
        }
        if (PriceText)
        {
            PriceText.text = Price.ToString();
        }
    }
    private void OnEnable()
    {
        if (Quantity)
        {
            Quantity.text = GameManager.Instance.GC.ItemsCollection[ItemNumber].ToString();
        }
    }

   public void SellButtonFunc()
    {
        SellButton.transform.parent = gameObject.transform;
        // Index 3 assumes the slot already had three children before the button was appended last.
        gameObject.transform.GetChild(3).GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0,0,0);
    }
   public void SellButtonPress()
    {
        // A zero count skips the sale and shows the warning panel instead.
        if (GameManager.Instance.GC.ItemsCollection[transform.parent.parent.GetComponentInParent<SellButtonControl>().ItemNumber] > 0)
        {
            // Coins are added and saved before the item count is decremented.
            SaveData.Instance.Coins += transform.parent.parent.GetComponentInParent<SellButtonControl>().Price;
            GCInstance.UpdateShopCoins();
            GDK_SaveLoad.SaveProgress();
            int NewValue = GameManager.Instance.GC.ItemsCollection[transform.parent.parent.GetComponentInParent<SellButtonControl>().ItemNumber];
            NewValue -= 1;
            GameManager.Instance.GC.ItemsCollection[transform.parent.parent.GetComponentInParent<SellButtonControl>().ItemNumber] = NewValue;
            transform.parent.parent.GetChild(0).GetComponent<Text>().text = GameManager.Instance.GC.ItemsCollection[transform.parent.parent.GetComponentInParent<SellButtonControl>().ItemNumber].ToString();
            // The bar shrinks by the item's ItmClctValues entry divided as a float percent; e.g.
            // 20 lowers the fill by 0.2.
            LootBar.fillAmount -= GameManager.Instance.GC.ItmClctValues[transform.parent.parent.GetComponentInParent<SellButtonControl>().ItemNumber] / 100f;


            // The scan breaks at the first nonzero count, so the completion call is reached only
            // when the last index is checked and all counts are zero; e.g. [0,0,1] breaks at i=2,
            // while [0,0,0] completes at i=2. An empty array completes nothing.
            for (int i = 0; i < GameManager.Instance.GC.ItemsCollection.Length; i++)
            {
                if (!GameManager.Instance.GC.ItemsCollection[i].Equals(0))
                {
                    break;
                }
                else
                {
                    if (i + 1 == GameManager.Instance.GC.ItemsCollection.Length)
                    {
                        GameManager.Instance.ObjectiveComplete();
                    }
                }
            }
        }
        else
        {
            WarningPanal.SetActive(true);
        }
    }
}
