/*
 * Fills the shop's buttons from two inspector lists and then handles clicks. A virtual item goes
 * through a balance check, a confirm dialog and a coin deduction. A currency item starts a billing
 * purchase, and CurrencyItemPurchased later credits its coins. Between a request and its callback,
 * the pending purchase is held in tempID, tempIdentifer and tempCurrency, so a second request made
 * before the callback overwrites them. The coin label is refreshed after each change and once
 * shortly after Awake.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;
using Sirenix.OdinInspector;

public class GDK_StoreManager : MonoBehaviour
{
    #region START

    public static GDK_StoreManager Instance { get; private set; }
    [FoldoutGroup("UI/UI References")][VerticalGroup("UI", PaddingTop = 5f)][SerializeField] GameObject StorePanel;
    [FoldoutGroup("UI/UI References")][SerializeField] Text Coins;

    /// <summary>
    /// For virtual items this holds a position in VirtualItems, but for currency items it holds a
    /// billing product index. Cancel and completed billing purchases reset it to 0.
    /// </summary>
    int tempID;
    string tempIdentifer;
    CurrencyTypes tempCurrency;

    [FoldoutGroup("StoreManager-Virtual/Virtual Items (In-Game currency)")][VerticalGroup("StoreManager-Virtual", PaddingTop = 5f)][SerializeField] List<VirtualItem> VirtualItems = new List<VirtualItem>();
    [FoldoutGroup("StoreManager-Currency/Currency Items (Real World currency - Consumeable Items)")][VerticalGroup("StoreManager-Currency", PaddingTop = 5f)][SerializeField] List<CurrencyItem> CurrencyItems = new List<CurrencyItem>();

    [System.Serializable]
    public class VirtualItem
    {
        public string Name;
        [MultiLineProperty(3)] public string Description;
        public string Identifier;
        public CurrencyTypes Currency = CurrencyTypes.Coins;
        public int Price = 0;
        public Sprite Icon;
        public Button ItemButton;
    }

    [System.Serializable]
    public class CurrencyItem
    {
        public string Name;
        /// <summary>
        /// Set by GetIdentifiers to the product's position in the full billing product array.
        /// </summary>
        [ReadOnly] public int Index;
        [MultiLineProperty(3)] public string DisplayMessage;
        public string Identifier;
        public string Price;
        public CurrencyTypes CurrencyType = CurrencyTypes.Coins;
        public int AmountToGive = 0;
        public Sprite Icon;
        public Button ItemButton;

        public CurrencyItem(string name, int index, string description, string identifier)
        {
            Name = name;
            Index = index;
            DisplayMessage = description;
            Identifier = identifier;
        }
    }

    [Button("Get Currency Items from NPSettings", ButtonSizes.Medium), FoldoutGroup("StoreManager-Currency/Currency Items (Real World currency - Consumeable Items)"), BoxGroup("StoreManager-Currency/Currency Items (Real World currency - Consumeable Items)/Get Identifiers", false, false), GUIColor(0.133f, 0.655f, 0.941f)]
    void GetIdentifiers()
    {
        // Index keeps the position in the whole product array, not in CurrencyItems, so products
        // [consumable, non-consumable, consumable] give items with Index 0 and 2. Price,
        // AmountToGive, Icon and ItemButton stay at their defaults after a rebuild and must be set
        // again.
        BillingProduct[] Products = NPSettings.Billing.Products;

        if (CurrencyItems.Count > 0)
        {
            CurrencyItems.Clear();
            CurrencyItems.TrimExcess();
        }

        for (int i = 0; i < Products.Length; i++)
        {
            if (Products[i].IsConsumable)
            {
                CurrencyItems.Add(new CurrencyItem(Products[i].Name, i, Products[i].Description, Products[i].ProductIdentifier));
            }
        }
    }

    void Awake()
    {
        // A later copy destroys itself at once, and the return keeps it from replacing Instance or
        // building buttons.
        if (Instance != null)
        {
            DestroyImmediate(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
        InitializeStore();
        // Invoke runs on scaled time, so this refresh is held back while Time.timeScale is 0.
        Invoke("UpdateCoins", 2);
    }

    void InitializeStore()
    {
        StorePanel.SetActive(false);

        for (int i = 0; i < VirtualItems.Count; i++)
        {
            // Each button needs children named Name, Price and Icon carrying Text or Image
            // components, otherwise Find returns null and this line throws.
            VirtualItems[i].ItemButton.transform.Find("Name").GetComponent<Text>().text = VirtualItems[i].Name;
            VirtualItems[i].ItemButton.transform.Find("Price").GetComponent<Text>().text = VirtualItems[i].Price.ToString();
            VirtualItems[i].ItemButton.transform.Find("Icon").GetComponent<Image>().sprite = VirtualItems[i].Icon;
            // A for loop shares one i across iterations, so this copy gives each listener its own
            // index.
            int item_id = i;
            VirtualItems[i].ItemButton.onClick.AddListener(() => { QueuePurchaseVirtualItem(item_id); });
        }

        for (int i = 0; i < CurrencyItems.Count; i++)
        {
            CurrencyItems[i].ItemButton.transform.Find("Name").GetComponent<Text>().text = CurrencyItems[i].Name;
            CurrencyItems[i].ItemButton.transform.Find("Price").GetComponent<Text>().text = CurrencyItems[i].Price;
            CurrencyItems[i].ItemButton.transform.Find("Icon").GetComponent<Image>().sprite = CurrencyItems[i].Icon;
            // The listener passes the billing product index, which CurrencyItemPurchased later
            // matches against Index.
            int item_id = CurrencyItems[i].Index;
            CurrencyItems[i].ItemButton.onClick.AddListener(() => { PurchaseCurrencyItem(item_id); });
        }
    }

    public void QueuePurchaseVirtualItem(int id)
    {
        // id is a position in VirtualItems, and the prompt only opens when the balance covers the
        // price.
        if (CurrencyCheck(VirtualItems[id].Price, VirtualItems[id].Currency))
        {
            tempID = id;
            ShowItemPurchasePrompt(VirtualItems[id].Name, VirtualItems[id].Price.ToString(), VirtualItems[id].Identifier, VirtualItems[id].Currency);
        }
        else
        {
            NPBinding.UI.ShowAlertDialogWithSingleButton("Purchase Failed", " You don't have enough " + VirtualItems[id].Currency.ToString() + ".", "Ok", null);
        }
    }

    void PurchaseVirtualItem()
    {
        // tempIdentifer is set by the prompt and cleared only on Cancel.
        if (tempIdentifer != null)
        {
            switch (tempCurrency)
            {
                case CurrencyTypes.Coins:
                    // The price is read again through tempID at confirm time. Currencies other
                    // than Coins deduct nothing.
                    SaveData.Instance.Coins -= VirtualItems[tempID].Price;
                    break;
                default:
                    break;
            }

            switch (tempIdentifer)
            {
                case "onehundred_bullets":
                    Debug.Log("One Hundred Bullets");
                    break;
            }

            if (GameManager.Instance.IsSFXControllerAvailable())
            {
                GDK_SFXController.Instance.PlaySingleSFX(SoundType.VirtualItemPurchased);
            }
            GDK_SaveLoad.SaveProgress();
            NPBinding.UI.ShowAlertDialogWithSingleButton("Item Purchased", VirtualItems[tempID].Name + " Added to Your Inventory !", "Ok", null);
            UpdateCoins();
        }
    }

    /// <summary>
    /// Called when a billing purchase completes; the item is the one whose Index (its billing
    /// product's index) is tempID, and item_identifier is not read.
    /// </summary>
    public void CurrencyItemPurchased(string item_identifier)
    {
        // An item with this Index must exist, because Find returns null otherwise and the next
        // line throws.
        CurrencyItem purchased = CurrencyItems.Find(item => item.Index == tempID);
        switch (purchased.CurrencyType)
        {
            case CurrencyTypes.Coins:
                SaveData.Instance.Coins += purchased.AmountToGive;
                break;
            default:
                break;
        }
        GDK_SaveLoad.SaveProgress();
        NPBinding.UI.ShowAlertDialogWithSingleButton("Item Purchased", purchased.DisplayMessage, "Ok", null);

        if (GameManager.Instance.IsSFXControllerAvailable())
        {
            GDK_SFXController.Instance.PlaySingleSFX(SoundType.CurrencyItemPurchase);
        }

        UpdateCoins();
        tempID = 0;
    }

    void PurchaseCurrencyItem(int ID)
    {
        // tempID must be set before the billing call so the completion callback can find the item.
        tempID = ID;
        GDK_InAppController.Instance.BuyInAppProduct(ID);
    }

    void ShowItemPurchasePrompt(string itemName, string itemPrice, string identifier, CurrencyTypes currency)
    {
        // The currency is stored so PurchaseVirtualItem can choose what to deduct after the dialog
        // closes.
        tempIdentifer = identifier;
        tempCurrency = currency;
        string Title = "Confirm your purchase";
        string Description = "Do you want to buy " + itemName + " for " + itemPrice + " " + currency.ToString() + "?";
        string[] Buttons = { "Purchase", "Cancel" };
        NPBinding.UI.ShowAlertDialogWithMultipleButtons(Title, Description, Buttons, ConfirmItemPurchase);
    }

    void ConfirmItemPurchase(string _buttonPressed)
    {
        // _buttonPressed is the label text from Buttons. Any other value leaves the pending state
        // as it is.
        if (_buttonPressed == "Purchase")
        {
            PurchaseVirtualItem();
        }
        else if (_buttonPressed == "Cancel")
        {
            tempID = 0;
            tempIdentifer = null;
        }
    }

    void UpdateCoins()
    {
        Coins.text = SaveData.Instance.Coins.ToString();
    }

    /// <summary>
    /// Only Coins can pass. With 50 coins, a price of 50 returns true and a price of 51 returns
    /// false. Every other currency returns false.
    /// </summary>
    bool CurrencyCheck(int amount, CurrencyTypes currency)
    {
        switch (currency)
        {
            case CurrencyTypes.Coins:
                if (SaveData.Instance.Coins >= amount)
                {
                    return true;
                }
                else
                {
                    //  Not Enough Currency to continue making a purchase
                    return false;
                }
            default:
                break;
        }
        return false;
    }

    public void OpenStore(bool StopTime = false)
    {
        UpdateCoins();
        StorePanel.SetActive(true);
        ButtonPressed();
        if (StopTime)
        {
            // CloseStore sets timeScale back to 1 whether or not this call paused it.
            Time.timeScale = 0;
        }
    }

    public void CloseStore()
    {
        UpdateCoins();
        StorePanel.SetActive(false);
        Time.timeScale = 1;
        ButtonPressed();
    }

    void ButtonPressed()
    {
        if (GameManager.Instance.IsSFXControllerAvailable())
        {
            GDK_SFXController.Instance.PlaySingleSFX(SoundType.ButtonPressed);
        }
    }
    #endregion

    #region STOP
    #endregion
}
