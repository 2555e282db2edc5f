/*
 * Runs in-app purchases through the native billing plugin as a single persistent object. Awake
 * loads the product list from the plugin settings and requests those products, and OnEnable
 * subscribes handlers to the billing events. A verified purchase is matched by product identifier
 * against the inspector list of non-consumable items. A match invokes that entry's UnityEvent
 * reward and plays a sound; no match passes the identifier to the store manager as a consumable
 * purchase. Restores replay the same reward events for matching verified transactions, and
 * BuyInAppProduct takes an index into the settings product array.
 */
using UnityEngine;
using UnityEngine.Events;
using VoxelBusters.NativePlugins;
using System.Collections.Generic;

#region GDK_InAppController Class
/// <summary>
/// In app controller.
/// </summary>
public class GDK_InAppController : MonoBehaviour {

	/// <summary>
	/// Set by the first Awake; any later copy destroys itself before touching billing.
	/// </summary>
	public static GDK_InAppController Instance { get; private set;}

	/// <summary>
	/// Each entry's identifier is compared to the transaction's ProductIdentifier by exact,
	/// case-sensitive string equality.
	/// </summary>
	[SerializeField] [Sirenix.OdinInspector.BoxGroup("InAppController/Non-Consumeable Items (Can be purchased only once)")] [Sirenix.OdinInspector.VerticalGroup("InAppController", PaddingTop=5)]
	List<NonConsumeableItem> NonConsumeableItems = new List<NonConsumeableItem>();

	/// <summary>
	/// The same array that was requested from the store, so an index passed to BuyInAppProduct
	/// follows the order of the settings product list.
	/// </summary>
	BillingProduct[] 	m_products;
	/// <summary>
	/// Reset to false in Awake before the request is sent, and set to true the first time a
	/// response carries a non-null product list.
	/// </summary>
	bool 				m_productRequestFinished;

	#region Support Methods
	/// <summary>
	/// Gets the identifiers from NPSettings.
	/// </summary>
	[Sirenix.OdinInspector.GUIColor(0.133f, 0.655f, 0.941f, 1f)]
	[Sirenix.OdinInspector.BoxGroup("InAppController/Get Identifiers", false)] [Sirenix.OdinInspector.ButtonAttribute("Get Identifiers from NPSettings", Sirenix.OdinInspector.ButtonSizes.Medium)]
	void GetIdentifiers() {
		// The list is rebuilt from the settings, so every existing entry and its wired reward
		// callback is discarded and must be set again.
		var serverProducts = NPSettings.Billing.Products;

		//Clear previous list
		if (NonConsumeableItems.Count > 0) {
			NonConsumeableItems.Clear();
			NonConsumeableItems.TrimExcess();
		}

		//Fetch all new Non-Consumeable items
		for (int i = 0; i < serverProducts.Length; i++) {
			// Consumables are left out because the purchase handler treats any unlisted identifier
			// as a consumable.
			if (!serverProducts[i].IsConsumable) {
				NonConsumeableItems.Add(new NonConsumeableItem(serverProducts[i].ProductIdentifier));
			}
		}
	}
	#endregion

	/// <summary>
	/// The duplicate check runs before the product request, so a second copy never sends another
	/// request.
	/// </summary>
	void Awake(){
		if(Instance != null){
			DestroyImmediate (this.gameObject);
			return;
		}

		Instance = this;
		DontDestroyOnLoad (this.gameObject);

		m_products                      = NPSettings.Billing.Products;
		m_productRequestFinished        = false;
		RequestBillingProducts(m_products);
	}

	#region NonConsumeableItem Class
	/// <summary>
	/// Class to create a list of all Non-Consumeable Items
	/// </summary>
	[System.Serializable]
	public class NonConsumeableItem {
		public string ItemIdentifier;
		public UnityEvent NonConsumeableItemPurchaseCallback;

		/// <summary>
		/// Contructor to quickly add an item to the list
		/// </summary>
		/// <param name="identifier">Identifier.</param>
		public NonConsumeableItem(string identifier){
			// The callback is not set here, and the purchase handlers log an error when it is
			// null.
			ItemIdentifier=identifier;
		}
	}
	#endregion

	#region UnityMethods
	/// <summary>
	/// Paired with OnDisable so that a disabled or destroyed controller stops receiving billing
	/// callbacks.
	/// </summary>
	void OnEnable  (){
		// register for events
		Billing.DidFinishRequestForBillingProductsEvent	+= OnDidFinishRequestForBillingProducts;
		Billing.DidFinishProductPurchaseEvent			+= OnDidFinishProductPurchase;
		Billing.DidFinishRestoringPurchasesEvent		+= OnDidFinishRestoringPurchases;
	}

	void OnDisable ()   {
		// de-register events
		Billing.DidFinishRequestForBillingProductsEvent	-= OnDidFinishRequestForBillingProducts;
		Billing.DidFinishProductPurchaseEvent           -= OnDidFinishProductPurchase;
		Billing.DidFinishRestoringPurchasesEvent		-= OnDidFinishRestoringPurchases;
	}
	#endregion

	#region Billing Methods
	/// <summary>
	/// The error string is not examined; a null product list simply leaves the flag unchanged.
	/// </summary>
	void OnDidFinishRequestForBillingProducts (BillingProduct[] _products, string _error){
		if (_products != null && !m_productRequestFinished){
			m_productRequestFinished    = true;
		}
	}

	/// <summary>
	/// This is the fallback for every verified purchase whose identifier is not in the
	/// non-consumable list.
	/// </summary>
	public void ConsumeableItemPurchasedCallback(string itemid){
		GDK_StoreManager.Instance.CurrencyItemPurchased (itemid);
	}

	#region InApps Callbacks
	/// <summary>
	/// The purchase handlers do not call these methods directly; only PurchaseAllInApps calls
	/// AdsRemoved and LevelsUnlock.
	/// </summary>
	public void AdsRemoved(){
		AdsManager.PermenantRemoveAds();
	}

	/// <summary>
	/// PlayerID must be a valid index into isPlayerUnlocked. Progress is saved before the UI is
	/// updated, so the unlock persists even when no selection screen is loaded.
	/// </summary>
	public void PlayerUnlocked(int PlayerID){
		SaveData.Instance.isPlayerUnlocked [PlayerID] = true;

		GDK_SaveLoad.SaveProgress ();

		if (FindObjectOfType<GDK_PlayerSelection> ()) {
			FindObjectOfType<GDK_PlayerSelection> ().PlayerPurchased (PlayerID);
		}
	}

	public void LevelsUnlock(){
		SaveData.Instance.AllLevelsLock = false;
		SaveData.Instance.Level = GDKSettings.GetPlayableLevels ();
			
		GDK_SaveLoad.SaveProgress ();

		if (FindObjectOfType<GDK_LevelSelection> ()) {
			FindObjectOfType<GDK_LevelSelection> ().UnlockAllLevels ();
		}
	}

	/// <summary>
	/// The flag is cleared before LevelsUnlock runs, so the SaveProgress call inside it also writes
	/// this change.
	/// </summary>
	public void PurchaseAllInApps(){

		SaveData.Instance.BuyAllInapps = false;
	
		AdsRemoved();

		LevelsUnlock ();

		//MAINMENU STUF

		if (FindObjectOfType<GDK_MainMenu> ()) {
			FindObjectOfType<GDK_MainMenu> ().BuyAllInapps ();
		}
	}

	public void PurchaseAlertMessage(string Message){
		// show single button alert.
		NPBinding.UI.ShowAlertDialogWithSingleButton("Item Purchased", Message, "Ok");
	}
	#endregion

	/// <summary>
	/// Only transactions whose verification succeeded are acted on; unverified ones are dropped
	/// without a message.
	/// </summary>
	void OnDidFinishProductPurchase (BillingTransaction _transaction){
		if (_transaction.VerificationState == eBillingTransactionVerificationState.SUCCESS){
			if (_transaction.TransactionState == eBillingTransactionState.PURCHASED){
				
				// item purchased is unlockable product, enable functionality
				bool purchasedItemIsUnlockable = false;

				//Go through the list of non consumable items and check if any of them were purchased
				if(NonConsumeableItems.Count > 0){
					// The loop does not stop at the first match. If an identifier is listed twice,
					// its reward is invoked twice and the sound plays twice.
					for (int i = 0; i < NonConsumeableItems.Count; i++) {
						if (_transaction.ProductIdentifier.Equals (NonConsumeableItems [i].ItemIdentifier)) {
							purchasedItemIsUnlockable = true;
							
							//Add purchase via whatever methods/calls that you would like to enable. Basically the reward
							//Make sure the event has a callback if not display error 
							if (NonConsumeableItems [i].NonConsumeableItemPurchaseCallback != null) {
								NonConsumeableItems [i].NonConsumeableItemPurchaseCallback.Invoke ();
							} else {
								Debug.LogError ("No callback have been defined for item " + NonConsumeableItems [i].ItemIdentifier);
							}

							if (GameManager.Instance.IsSFXControllerAvailable ()) {
								GDK_SFXController.Instance.PlaySingleSFX (SoundType.CurrencyItemPurchase);
							}
						}
					}
				}

				//All other non consumables are anything that can be purchased repeatedly, aka consumeable's
				if(!purchasedItemIsUnlockable){
					// Example: a verified purchase of an identifier absent from the list goes to
					// GDK_StoreManager.CurrencyItemPurchased.
					ConsumeableItemPurchasedCallback(_transaction.ProductIdentifier);
				}
			}
			else if(_transaction.TransactionState == eBillingTransactionState.FAILED){
				NPBinding.UI.ShowAlertDialogWithSingleButton("Purchase Failed", "Unable to purchase item at this time, please try again later.", "Ok");
			}
		}
	}

	/// <summary>
	/// Restores act only when _error is null. Unlisted identifiers get no fallback, so consumables
	/// are not restored, and an empty result shows an alert.
	/// </summary>
	void OnDidFinishRestoringPurchases (BillingTransaction[] _transactions, string _error){
		if (_error == null) {
			if (_transactions.Length > 0) {
				for (int i = 0; i < _transactions.Length; i++) {
					if (_transactions[i].VerificationState == eBillingTransactionVerificationState.SUCCESS){
						// item purchased is unlockable product, enable functionality
						if (NonConsumeableItems.Count > 0){
							for(int j=0; j<NonConsumeableItems.Count; j++){
								if(_transactions[i].ProductIdentifier.Equals(NonConsumeableItems[j].ItemIdentifier)){
									if(NonConsumeableItems[j].NonConsumeableItemPurchaseCallback != null){
										NonConsumeableItems[j].NonConsumeableItemPurchaseCallback.Invoke();
									}else{
										Debug.LogError("No callback have been defined for item "+NonConsumeableItems[j].ItemIdentifier);		
									}

									if (GameManager.Instance.IsSFXControllerAvailable ()) {
										GDK_SFXController.Instance.PlaySingleSFX (SoundType.CurrencyItemPurchase);
									}
								}
							}
						}
					}
				}
			} else {
				NPBinding.UI.ShowAlertDialogWithSingleButton("Restored Failed", "You have not purchased any items.", "Ok");
			}
		}
	}
		
	/// <summary>
	/// id must lie from 0 to Length-1, or the array access throws IndexOutOfRangeException.
	/// </summary>
	BillingProduct GetCurrentProduct (int id){
		return m_products[id];
	}

	void BuyProduct (BillingProduct _product){
		NPBinding.Billing.BuyProduct(_product);
	}
		
	void RequestBillingProducts (BillingProduct[] _products){
       	NPBinding.Billing.RequestForBillingProducts(_products);
    }
		
	bool IsProductPurchased (BillingProduct _product){
		return NPBinding.Billing.IsProductPurchased(_product);
	}
	#endregion


	#region Public Methods
	/// <summary>
	/// In App Controller Entry Point (Buy)
	/// </summary>
	/// <param name="item_id">Item identifier.</param>
	public void BuyInAppProduct(int item_id){
		BuyProduct (GetCurrentProduct (item_id));
	}

	/// <summary>
	/// Restores the purchases.
	/// </summary>
	public void RestorePurchases(){
		// send request
		NPBinding.Billing.RestorePurchases();
	}
	#endregion
}
#endregion
