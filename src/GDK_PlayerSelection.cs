/*
 * Runs the player-selection scene. Each inspector PlayerAttributes entry describes one selectable
 * player, and Selection_UI holds the screen widgets. On Start the saved unlock list is padded to
 * the player count and saved, then GetPlayerInfo shows the player at currentPlayer, fills its
 * attribute bars and sets the lock, purchase and navigation buttons. Next and previous move that
 * index, PurchasePlayer spends coins or starts a store purchase, and PlayerPurchased records a
 * completed store unlock. NextButton passes the choice to GameManager as a 1-based number and
 * fades onward, while BackButton goes back by game mode.
 */
using UnityEngine;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;
using Sirenix.OdinInspector;

public class GDK_PlayerSelection : MonoBehaviour
{
    [BoxGroup("PlayerSelection/Scene Settings")]
    [SerializeField, VerticalGroup("PlayerSelection", PaddingTop = 5f)]
    Scenes PreviousScene;

    [BoxGroup("PlayerSelection/Scene Settings")]
    [SerializeField]
    Scenes NextScene;

    [SerializeField, BoxGroup("PlayerSelection/Scene Settings")]
    bool EnableLoadingScreen;

    /// <summary>
    /// These are the scene's widgets. AtrributeFillBars must hold exactly as many bars as each
    /// player's Attributes array, or GetPlayerInfo logs an error and leaves the bars unchanged.
    /// </summary>
    [SerializeField, VerticalGroup("UI", PaddingTop = 5f), FoldoutGroup("UI/UI References")]
    Selection_UI SelectionUI;

    [System.Serializable]
    public class Selection_UI
    {
        [Header("Player Attributes")]
        public Text PlayerName;
        public Text PlayerInfoText;
        public GameObject PlayerInfoObject;
        public Text CoinsAmount;
        public Button PurchaseButton;
        public Text PurchaseAmount;
        [ListDrawerSettings(Expanded = true, ShowIndexLabels = true, DraggableItems = false)]
        public Image[] AtrributeFillBars;

        [Header("UI Buttons")]
        public Button PlayLevel;
        public Button NextPlayer;
        public Button PreviousPlayer;
    }

    /// <summary>
    /// Array order sets the player index shared by currentPlayer, isPlayerUnlocked and
    /// GameManager.CurrentPlayer (which is one higher). Odin labels each entry with GetPlayerName.
    /// </summary>
    [SerializeField, VerticalGroup("Attributes", PaddingTop = 5f), FoldoutGroup("Attributes/Player Attributes", true)]
    [ListDrawerSettings(Expanded = true, ShowIndexLabels = true, DraggableItems = false, ListElementLabelName = "GetPlayerName", ShowPaging = true, NumberOfItemsPerPage = 10)]
    PlayerAttributes[] Players;

    [System.Serializable]
    public class PlayerAttributes
    {
        [BoxGroup("Player Data")]
        public string PlayerName;
        [BoxGroup("Player Data")]
        public GameObject PlayerObject;
        [BoxGroup("Player Data"), Multiline, Tooltip("Text to display when this Player is locked.")]
        public string PlayerInfo;
        /// <summary>
        /// Each value is 0 to 100 and becomes a fill amount of value/100, so 40 fills a bar to 0.4.
        /// </summary>
        [BoxGroup("Player Attributes"), ListDrawerSettings(Expanded = true, ShowIndexLabels = true, DraggableItems = false)]
        [Range(0, 100)]
        public int[] Attributes;
        /// <summary>
        /// PurchaseType decides which price fields the inspector shows, through the ShowIf checks
        /// below, and how IsPlayerUnlocked and PurchasePlayer treat the player.
        /// </summary>
        [BoxGroup("Player Purchase Meta")]
        public ItemPurchaseTypes PurchaseType;
        [BoxGroup("Player Purchase Meta"), Tooltip("Price of player in coins."), ShowIf("VirtualItemBasedUnlock")]
        public int VirtualItemPrice;
        [BoxGroup("Player Purchase Meta"), Tooltip("Price of player in real currency."), ShowIf("CurrencyBasedUnlock")]
        public float CurrencyItemPrice;
        [BoxGroup("Player Purchase Meta"), Tooltip("Item index of player in-app in NPSettings."), ShowIf("CurrencyBasedUnlock")]
        public int CurrencyItemIndex;
        [BoxGroup("Player Purchase Meta"), ShowIf("LevelBasedUnlock")]
        public int LevelRequired;

        public string GetPlayerName()
        {
            return PlayerName;
        }

        public bool LevelBasedUnlock()
        {
            return PurchaseType == ItemPurchaseTypes.LevelBased;
        }
        public bool VirtualItemBasedUnlock()
        {
            return PurchaseType == ItemPurchaseTypes.VirtualItem;
        }
        public bool CurrencyBasedUnlock()
        {
            return PurchaseType == ItemPurchaseTypes.CurrencyItem;
        }
    }

    /// <summary>
    /// LockPlayers comes from GDKSettings; when it is false every player is playable and no lock or
    /// purchase UI is shown.
    /// </summary>
    bool LockPlayers;
    bool EnableAd;
    AdTypes AdType;
    /// <summary>
    /// currentPlayer is a zero-based index into Players and starts at 0.
    /// </summary>
    int SequenceID, currentPlayer;
    bool StartLoadNextScene;

    Scenes CurrentScene;

    #region FUNCTIONS
    /// <summary>
    /// Ads are set up in Awake, ahead of Start, and this scene calls ShowAds on every visit with no
    /// first-launch skip.
    /// </summary>
    private void Awake()
    {
        GameManager.Instance.InitializeGame();
        InitializeAds();
    }

    void Start()
    {
        InitializeScene();
        InitializePlayers();
        GetPlayerInfo();

        if (GameManager.Instance.IsSFXControllerAvailable())
        {
            GDK_SFXController.Instance.PlayMusicLoop(SoundType.MenusMusic);
        }

        AdsManager.SceneLoadEvent(CurrentScene.ToString());
    }


    void InitializeAds()
    {
        CurrentScene = Scenes.PlayerSelection;
        AdType = GDKSettings.GetCurrentSceneAdType(CurrentScene);
        SequenceID = GDKSettings.GetCurrentSceneSequenceID(CurrentScene);
        EnableAd = GDKSettings.GetCurrentSceneAdStatus(CurrentScene);

        AdsManager.ShowAds(SequenceID, EnableAd, AdType, CurrentScene);
    }

    /// <summary>
    /// Pads the saved unlock list to Players.Length. An empty list gets true for player 0 and false
    /// for the rest, and a shorter list gets false appended; for example, 2 saved entries and 5
    /// players adds entries for indices 2 to 4. A longer list is left as it is. The count is also
    /// passed to GDKSettings.SetTotalPlayers.
    /// </summary>
    private void InitializePlayers()
    {
        GDKSettings.SetTotalPlayers(Players.Length);

        if (SaveData.Instance.isPlayerUnlocked.Count == 0)
        {
            for (int i = 0; i < Players.Length; i++)
            {
                if (i == 0)
                {
                    SaveData.Instance.isPlayerUnlocked.Add(true);
                }
                else
                {
                    SaveData.Instance.isPlayerUnlocked.Add(false);
                }
            }
        }
        else
        {
            if (SaveData.Instance.isPlayerUnlocked.Count < Players.Length)
            {
                for (int i = 0; i < Players.Length; i++)
                {
                    if (i > SaveData.Instance.isPlayerUnlocked.Count - 1)
                    {
                        SaveData.Instance.isPlayerUnlocked.Add(false);
                    }
                }
            }
        }

        // Progress is saved even when nothing was added.
        GDK_SaveLoad.SaveProgress();
    }

    void InitializeScene()
    {
        UpdateCoinsAmount();

        FadeDuration = GDKSettings.GetFadeDuration();
        LockPlayers = GDKSettings.GetPlayerLockStatus();
    }    

    void GetPlayerInfo()
    {
        // Only the current player's object is active, and its name is shown.
        for(int i=0;i<Players.Length;i++)
        {
            if(i == currentPlayer)
            {
                Players[i].PlayerObject.SetActive(true);
                SelectionUI.PlayerName.text = Players[i].PlayerName;
            }
            else if(i != currentPlayer)
            {
                Players[i].PlayerObject.SetActive(false);
            }
        }

        if(SelectionUI.AtrributeFillBars.Length != Players[currentPlayer].Attributes.Length)
        {
            Debug.LogError("Quanitity of UI attribute fillbars and Player # "+(currentPlayer+1)+" atrributes do not match !");
        }
        else
        {
            for (int i = 0; i < SelectionUI.AtrributeFillBars.Length; i++)
            {          
                if(i <= Players[currentPlayer].Attributes.Length)
                {
                    SelectionUI.AtrributeFillBars[i].fillAmount = Players[currentPlayer].Attributes[i] / 100f;
                }
            }
        }

        if (!LockPlayers)//player locking is disabled
        {
            SelectionUI.PlayerInfoObject.SetActive(false);
            SelectionUI.PurchaseButton.gameObject.SetActive(false);
            SelectionUI.PlayLevel.interactable = true;                     
        }
        else if(LockPlayers)//player locking is enabled.
        {
            // A locked player shows its PlayerInfo text and disables Play. The purchase button
            // appears only for coin and currency prices, since level-based players unlock by
            // reaching LevelRequired.
            if (IsPlayerUnlocked())
            {
                SelectionUI.PlayerInfoObject.SetActive(false);
                SelectionUI.PurchaseButton.gameObject.SetActive(false);
                SelectionUI.PlayLevel.interactable = true;
            }
            else if (!IsPlayerUnlocked())
            {
                SelectionUI.PlayerInfoObject.SetActive(true);
                SelectionUI.PlayerInfoText.text = Players[currentPlayer].PlayerInfo;
                SelectionUI.PlayLevel.interactable = false;

                switch (Players[currentPlayer].PurchaseType)
                {
                    case ItemPurchaseTypes.LevelBased:
                        SelectionUI.PurchaseButton.gameObject.SetActive(false);
                        break;
                    case ItemPurchaseTypes.VirtualItem:
                        SelectionUI.PurchaseButton.gameObject.SetActive(true);
                        SelectionUI.PurchaseAmount.text = Players[currentPlayer].VirtualItemPrice.ToString();
                        break;
                    case ItemPurchaseTypes.CurrencyItem:
                        SelectionUI.PurchaseButton.gameObject.SetActive(true);
                        // The currency price is shown as the plain number from float.ToString,
                        // with no currency symbol added.
                        SelectionUI.PurchaseAmount.text = Players[currentPlayer].CurrencyItemPrice.ToString();
                        break;
                }
            }
        }

        SetSelectionButtonsState();
    }    

    /// <summary>
    /// The unlock rule depends on the type. None is always unlocked, and LevelBased compares the
    /// saved Level, so Level 3 with LevelRequired 5 is locked. VirtualItem and CurrencyItem read
    /// the saved flag at currentPlayer, and any other value counts as unlocked.
    /// </summary>
    bool IsPlayerUnlocked()
    {
        switch (Players[currentPlayer].PurchaseType) 
        {
            case ItemPurchaseTypes.None:
                return true;

            case ItemPurchaseTypes.LevelBased:
                if(SaveData.Instance.Level >= Players[currentPlayer].LevelRequired)
                {
                    return true;
                }
                return false;

            case ItemPurchaseTypes.VirtualItem:               
            case ItemPurchaseTypes.CurrencyItem:
                return SaveData.Instance.isPlayerUnlocked[currentPlayer];               
        }

        return true;
    }


    /// <summary>
    /// Keeps currentPlayer in range: Previous is off at index 0, Next is off at the last index, and
    /// with one player both are off. SelectPrevious and SelectNext do no bounds check of their own.
    /// </summary>
    void SetSelectionButtonsState()
    {
        //set states
        if (currentPlayer==0)
        {
            SelectionUI.PreviousPlayer.interactable = false;
            SelectionUI.NextPlayer.interactable = Players.Length > 1;
        }
        else
        {
            if (currentPlayer == Players.Length - 1)
            {
                SelectionUI.PreviousPlayer.interactable = true;
                SelectionUI.NextPlayer.interactable = false;
            }
            else
            {
                SelectionUI.PreviousPlayer.interactable = true;
                SelectionUI.NextPlayer.interactable = true;
            }
        }
    }    

    /// <summary>
    /// Coin purchases complete here: 500 coins and a price of 300 leaves 200 and unlocks the
    /// player, while too few coins shows an alert and changes nothing. For a currency item only the
    /// store request starts. In every case progress is then saved and the coins and player UI
    /// refreshed.
    /// </summary>
    public void PurchasePlayer()
    {        
        switch (Players[currentPlayer].PurchaseType) 
        {
            case ItemPurchaseTypes.VirtualItem:

                if(SaveData.Instance.Coins >= Players[currentPlayer].VirtualItemPrice)
                {
                    SaveData.Instance.Coins -= Players[currentPlayer].VirtualItemPrice;
                    SaveData.Instance.isPlayerUnlocked[currentPlayer] = true;

                    if (GameManager.Instance.IsSFXControllerAvailable())
                    {
                        GDK_SFXController.Instance.PlaySingleSFX(SoundType.VirtualItemPurchased);
                    }

                    NPBinding.UI.ShowAlertDialogWithSingleButton("Player Unlocked", " You have unlocked " + Players[currentPlayer].PlayerName + ".", "Ok", null);
                }
                else
                {
                    NPBinding.UI.ShowAlertDialogWithSingleButton("Purchase Failed", " You need "+ Players[currentPlayer].VirtualItemPrice.ToString()+" coins to buy this item.", "Ok", null);
                }

                break;

            case ItemPurchaseTypes.CurrencyItem:
                // This only starts the store purchase. The unlock is set in PlayerPurchased, for
                // the player the store reports bought.
                GDK_InAppController.Instance.BuyInAppProduct(Players[currentPlayer].CurrencyItemIndex);
                break;
        }

        GDK_SaveLoad.SaveProgress();

        UpdateCoinsAmount();
        GetPlayerInfo();
    }  

    /// <summary>
    /// Marks the bought player as unlocked, saves, and refreshes the UI.
    /// </summary>
    public void PlayerPurchased(int PlayerID)
    {
        // PlayerID is a zero-based index into isPlayerUnlocked, numbered the same as Players.
        SaveData.Instance.isPlayerUnlocked[PlayerID] = true;
        GDK_SaveLoad.SaveProgress();

        GetPlayerInfo();
    }

    void UpdateCoinsAmount()
    {
        SelectionUI.CoinsAmount.text = SaveData.Instance.Coins.ToString();
    }    

    public void SelectPrevious()
    {
        ButtonPressed();
        currentPlayer--; 
        GetPlayerInfo();
    }

    public void SelectNext()
    {
        ButtonPressed();
        currentPlayer++;
        GetPlayerInfo();
    }

    public void NextButton()
    {
        if (!StartLoadNextScene)
        {
            ButtonPressed();

            StartLoadNextScene = true;

            // GameManager.CurrentPlayer is 1-based, so index 0 is stored as 1.
            GameManager.Instance.CurrentPlayer = currentPlayer + 1;

            GameManager.Instance.SessionStartScene = CurrentScene;

            // With the loading screen on, NextScene is stored in GameManager and the LoadingScreen
            // scene is loaded instead.
            if (EnableLoadingScreen)
            {
                GameManager.Instance.NextSceneToLoad = NextScene;
                Fader.Instance.FadeIn(FadeDuration).LoadLevel(Scenes.LoadingScreen.ToString()).FadeOut(FadeDuration);
            }
            else
            {
                Fader.Instance.FadeIn(FadeDuration).LoadLevel(NextScene.ToString()).FadeOut(FadeDuration);
            }
        }
    }
    void ButtonPressed()
    {
        if (GameManager.Instance.IsSFXControllerAvailable())
        {
            GDK_SFXController.Instance.PlaySingleSFX(SoundType.ButtonPressed);
        }
    }

    public void BackButton()
    {
        if (!StartLoadNextScene)
        {
            ButtonPressed();

            // The flag is set before loading so repeated taps on Back or Next during the fade
            // start no second load.
            StartLoadNextScene = true;
            LoadPreviousScene();
        }       
    }

    void LoadPreviousScene()
    {
        // Level mode goes back to PreviousScene, and any other mode returns straight to the main
        // menu.
        if (GameManager.Instance.CurrentGameMode.Equals(GameMode.LevelMode))
        {
            Fader.Instance
                .FadeIn(FadeDuration)
                .LoadLevel(PreviousScene.ToString())
                .FadeOut(FadeDuration);
        }
        else
        {
            Fader.Instance
                .FadeIn(FadeDuration)
                .LoadLevel(Scenes.MainMenu.ToString())
                .FadeOut(FadeDuration);
        }
    }

    /// <summary>
    /// InitializeScene replaces this with the configured fade time.
    /// </summary>
    float FadeDuration = 0.5f;//default
    #endregion
}
