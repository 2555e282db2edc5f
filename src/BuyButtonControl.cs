/*
 * Runs one weapon entry in a shop: it shows the price, greys out weapons already owned and handles
 * buying. Selecting an entry moves the shared buy button under it and points the one WeaponPickup
 * at its weapon. Pressing that button reads price and weapon number from the entry above it, takes
 * the coins, saves and shows the select button.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyButtonControl : MonoBehaviour
{
    public int Price;
    public Text PriceText;
    public GameObject BuyButton;
    public GDK_GameController GcInstance;
    public GameObject WarningPanal;
    WeaponPickup WpInstance;
    public int WeaponNumber;
    public GameObject WpnSlctBtn;
    public int RequiredLevel;
    // Start is called before the first frame update
    void Start()
    {
        if (PriceText)
        {
            PriceText.text = Price.ToString();
        }
        WpInstance = FindObjectOfType<WeaponPickup>();
        if (WeaponNumber > 0)
        {
            // WeaponNumber counts from one, so weapon 1 checks slot 0; zero skips the check.
            if (SaveData.Instance.Weapons[WeaponNumber - 1].Equals(true))
            {
                gameObject.GetComponent<Button>().interactable = false;

            }
        }
    }


    public void BuyButtonFunc()
    {
        WpInstance.enabled = false;
        BuyButton.transform.parent = gameObject.transform;
        gameObject.transform.GetChild(3).GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
        WpInstance.weaponNumber = WeaponNumber;
        WpInstance.enabled = true;
    }

    public void BuyButtonPress()
    {
        // This runs on the moved buy button, so the entry is found from its grandparent upward;
        // with 100 coins and price 80, 20 remain.
        if (SaveData.Instance.Coins >= transform.parent.parent.GetComponentInParent<BuyButtonControl>().Price)
        {
            SaveData.Instance.Coins = SaveData.Instance.Coins - transform.parent.parent.GetComponentInParent<BuyButtonControl>().Price;

            GcInstance.UpdateShopCoins();

            WpInstance.PickUpItem();

            SaveData.Instance.Weapons[transform.parent.parent.GetComponentInParent<BuyButtonControl>().WeaponNumber - 1] = true;
            // The objective completes only when the weapon's required level is the current level.
            if (transform.parent.parent.GetComponentInParent<BuyButtonControl>().RequiredLevel.Equals(GameManager.Instance.CurrentLevel))
            {
                GameManager.Instance.ObjectiveComplete();
            }
            GDK_SaveLoad.SaveProgress();


            transform.parent.parent.GetComponentInParent<Button>().interactable = false;
            WpInstance.enabled = false;
            transform.parent.parent.GetComponent<BuyButtonControl>().BuyButton.SetActive(false);
            WpnSlctBtn.SetActive(true);

        }
        else
        {
            WarningPanal.SetActive(true);
        }
    }
}
