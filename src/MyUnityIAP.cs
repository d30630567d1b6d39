/*
 * Runs in-app purchasing through Unity IAP. At start, the rows of the game's IAP data table are
 * registered with the store. Purchases and restores begin from static calls. Store callbacks pass
 * completed transactions to MyIAPValidation, and onPurchasedVerified and onFailedPurchase close a
 * purchase out. Static state carries one purchase at a time: _isProcessing blocks overlapping
 * transactions and drives the wait popup, while _purchaseSource and _outOfMoneyPurchase record how
 * the purchase began for analytics. A verified purchase updates the saved analytics totals and is
 * then routed to the feature that grants the item.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using System;
using System.Linq;
using System.Collections.Generic;

public class MyUnityIAP : MonoBehaviour, IStoreListener {
	public static MyUnityIAP Instance;
	/// <summary>
	/// Maps each SKU enum value to its store product id; InitializePurchasing fills it,
	/// GetItemDetails reads it by key and SkuLookup searches it by value.
	/// </summary>
	public static Dictionary<IAPsku, string> _lookupSku = new Dictionary<IAPsku, string>();
	/// <summary>
	/// These prices come from the data table rather than the store, and onPurchasedVerified reports
	/// them to analytics instead of the store's localizedPrice.
	/// </summary>
	public static Dictionary<IAPsku, float> _lookupPrice = new Dictionary<IAPsku, float>(); // 2.99 price for analytics 
	public static bool _debugLogging = false;
	/// <summary>
	/// Starts as Restore, so until PurchaseSku sets it, any verified purchase skips the analytics
	/// block in onPurchasedVerified but is still awarded.
	/// </summary>
	public static IAPSource _purchaseSource = IAPSource.Restore;
	public static bool _outOfMoneyPurchase = false; 
	/// <summary>
	/// True from StartProcessing until EndProcessing; PurchaseSku and RestorePurchases refuse to
	/// run while it is set.
	/// </summary>
	public static bool _isProcessing = false;
	/// <summary>
	/// Both store references stay null until OnInitialized assigns them, and being static they
	/// outlive any single instance of this component.
	/// </summary>
	private static IStoreController m_StoreController;          // The Unity Purchasing system.
	private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.
	/// <summary>
	/// Text shown in the restored-purchases popup; while it is empty, CheckRestorePurchasePopup
	/// skips the popup.
	/// </summary>
	public static string RestoredList = ""; 

	void Awake() {
		Instance = this;
	}

	void Start () {
		// The controller is static, so a later instance of this component does not re-initialize
		// once the store is already connected.
		if (m_StoreController == null) { 
			InitializePurchasing();
		}
	}
	
	public  void InitializePurchasing() {
		if (IsInitialized()) { 
			return;
		}

		// Each data-table row is registered as a consumable or non-consumable product, and its SKU
		// text is parsed into the enum to fill both lookup tables; Enum.Parse throws if the text
		// is not an IAPsku name.
		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		foreach (var item in Google2u.DB_IAP.Instance.Rows) { 
			builder.AddProduct(item._AppleGoogleProductID, item._CONSUMABLE ? ProductType.Consumable : ProductType.NonConsumable);

			IAPsku sku = (IAPsku) Enum.Parse(typeof(IAPsku), item._SKU);
			_lookupSku.Add( sku, item._AppleGoogleProductID);
			_lookupPrice.Add( sku, item._Price);
		}

		// Initialization is asynchronous: the store answers through OnInitialized or
		// OnInitializeFailed, and only OnInitialized makes IsInitialized true.
		UnityPurchasing.Initialize(this, builder);
	}

	/// <summary>
	/// First gate for PurchaseSku and RestorePurchases; until the store has connected it shows the
	/// NO STORE popup and returns false.
	/// </summary>
	public static bool CheckBillingReady() {
		if (!IsInitialized()) { 
			PopupWindow.Instance.ShowMsg(PopupWindowStyle.Main, "NO STORE", "Connection to store is not available or In App Purchases have been disabled.", null); 
			return false;
		}
		return true;
	}

	private static bool IsInitialized() {
		// Both references are assigned together in OnInitialized, so either being null means
		// initialization never completed.
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}

	public static Product GetItemDetails(IAPsku sku) {
		// The SKU must already be in _lookupSku, which InitializePurchasing fills; otherwise the
		// dictionary indexer throws KeyNotFoundException.
		return GetItemDetailsById(_lookupSku[sku]);
	}

	public static Product GetItemDetailsById(string pid) {
		// Before the store connects this logs and returns null, which PurchaseSku treats as an
		// unknown item and onPurchasedVerified as a price of 0.
		if (!IsInitialized()) { 
			D.LogW("UnityIAP: Can't get item details because not connected to store, check data connection");
			return null;
		}
		return m_StoreController.products.WithID(pid);
	}

	public static IAPsku SkuLookup(string id) {
		IAPsku sku = IAPsku.none;
		try { 
			// Scans the table for the pair whose value is this product id; if none matches,
			// FirstOrDefault yields a default pair whose Key is the enum's zero value.
			sku = _lookupSku.FirstOrDefault(x => x.Value == id).Key;	// Find which sku it is in the LUT table
		} catch (Exception ex) {
			D.LogD("SkuLookup Exception: {0}", ex.Message);
		}
		return sku;
	}
	
	public static void PurchaseSku(IAPsku sku, IAPSource source, bool OutOfMoneyPurchase = false) {
		// check if internet connection is ok, store is initialized
		// see if current purchases are being currently processed, or any other iap wait screen is activeIf
		// if all good, start purchasing and display the hourglass screen
		if (!CheckBillingReady()) { 
			return;
		}
		
		// Kept in static fields because the result arrives later through store callbacks, where
		// onPurchasedVerified reads them for analytics.
		_purchaseSource = source;
		_outOfMoneyPurchase = OutOfMoneyPurchase;

		if (!QuameFen.InternetReachable()) { 
			PopupWindow.Instance.ShowMsg(PopupWindowStyle.Main, "NO CONNECTION", "You currently have no data connection.", null); 
			return;
		}
		
		if (_isProcessing) { 
			PopupWindow.Instance.ShowMsg(PopupWindowStyle.Main, "BUSY", "Current transaction still in process.", null); 
			return;
		}	

		// Scenario if transaction was started but got interrupted in middle, cannot continue until savedPID is completed.
		string RetryPID = PanelMain.Instance.SettingLoadPrefsEnc<string>(SaveKeys.ValidateREC, string.Empty);
		// A non-empty saved receipt means an earlier transaction still awaits validation; only
		// ClearSavedTransaction empties it, so new purchases stay blocked until that transaction
		// is verified or failed.
		if (!string.IsNullOrEmpty(RetryPID)) { 
			PopupWindow.Instance.ShowMsg(PopupWindowStyle.Main, "BUSY", "Current transaction still in process.", null); 
			return;
		}

		if (_debugLogging) { D.LogD("Trying to purchase: {0} - {1}", sku, _lookupSku[sku]); }
		Product product = GetItemDetails(sku);
		if (product == null) {
			D.LogE("UnityIAP: Cant find item to purchase in DB");
			return;
		}
		
		// Unknown or unavailable products are only logged, before StartProcessing, so no wait
		// popup is left open.
		if (!product.availableToPurchase) { 
			D.LogE("UnityIAP: Item is not availableToPurchase");
			return;
		}
		
		MyFlurry.LogEvent(FlurryEvent.IAPStart, FlurryParams.Type, sku.ToString());
		// The wait popup goes up before the store dialog opens; _isProcessing then stays true
		// until OnPurchaseFailed, onFailedPurchase or onPurchasedVerified calls EndProcessing.
		StartProcessing();
		m_StoreController.InitiatePurchase(product);				// Opens up the Google Store Popup		
	}
	

	public static void RestorePurchases() {
		if (!CheckBillingReady()) { 
			return;
		}
		
		if (!QuameFen.InternetReachable()) { 
			PopupWindow.Instance.ShowMsg(PopupWindowStyle.Main, "NO CONNECTION", "You currently have no data connection.", null); 
			return;
		}
		
		if (_isProcessing) { 
			PopupWindow.Instance.ShowMsg(PopupWindowStyle.Main, "BUSY", "Current transaction still in process.", null); 
			return;
		}	
		
		// Restores run only on Apple platforms. Restored transactions come back through
		// ProcessPurchase like new ones, and marking the source Restore makes onPurchasedVerified
		// skip analytics while still awarding the item.
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer) {		
			_purchaseSource = IAPSource.Restore;
			_outOfMoneyPurchase = false;

			D.LogD("MyUnityIAP: RestorePurchases started ...");
			var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
			apple.RestoreTransactions((result) => {
				D.LogD("MyUnityIAP: RestorePurchases continuing: "+  result + ". If no further messages, no purchases available to restore.");
			});
		} else {
			D.LogW("MyUnityIAP: RestorePurchases SKIP. Not supported on this platform. Current = " + Application.platform);
		}
	}

	public static void StartProcessing(string msg = "") {
		// Guarded so repeated calls open the wait popup only once; EndProcessing closes it under
		// the matching guard.
		if (!_isProcessing) { 
			_isProcessing = true;		
			PopupWindow.Instance.ShowIAPWait(msg);
		}
	}

	public static void EndProcessing() {
		if (_isProcessing) { 
			_isProcessing = false;
			PopupWindow.Instance.CloseWindowWaitQueue();
		}
	}

	/// Unity IAP Objects

	#region IStoreListener
	
	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		// Purchasing has succeeded initializing. Collect our Purchasing references.
		D.LogD("MyUnityIAP: OnInitialized: PASS");
		
		// Overall Purchasing system, configured with products for this application.
		m_StoreController = controller;
		// Store specific subsystem, for accessing device-specific store features.
		m_StoreExtensionProvider = extensions;
	}
	
	/// <summary>
	/// A failed initialization is only logged; the controller stays null, so purchase calls keep
	/// showing the NO STORE popup, and Start on a new instance tries again.
	/// </summary>
	public void OnInitializeFailed(InitializationFailureReason error) {
		D.LogW("MyUnityIAP: OnInitializeFailed InitializationFailureReason:" + error);
	}

	/// <summary>
	/// Passes the receipt to MyIAPValidation and returns Complete at once, so Unity IAP finishes
	/// the transaction with the store; the item itself is not granted here but in
	/// onPurchasedVerified.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e) { //	Transaction completed successfully
		if (_debugLogging) { D.LogD("MyUnityIAP: Purchase OK: {0} - Verifying", e.purchasedProduct.definition.id); }
		MyIAPValidation.Instance.ValidatePurchase(e);
		
		return PurchaseProcessingResult.Complete;
	}
	
	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason) {
		D.LogW("MyUnityIAP: OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", 
		               product.definition.storeSpecificId, failureReason);	// Payment failed

		// A cancellation only closes the wait popup and logs the cancel, leaving saved validation
		// keys untouched and showing no error; every other reason goes through onFailedPurchase,
		// which clears those keys and shows the error popup.
		if (failureReason == PurchaseFailureReason.UserCancelled) { 		// User cancelled purchase
			IAPsku sku = SkuLookup(product.definition.id);
			EndProcessing();
			MyFlurry.LogEvent(FlurryEvent.IAPCancel, FlurryParams.Type, sku.ToString());
        } else { 
			onFailedPurchase(product.definition.id, failureReason.ToString());
		}
	}
	#endregion

	// Clear out the validation PID when done processing
	void ClearSavedTransaction() {
		// Clear saved bad transaction (if any)
		PanelMain.Instance.SettingSavePrefsEnc<string>(SaveKeys.ValidatePID, string.Empty);
		// All three keys are blanked together; an empty ValidateREC is what lets PurchaseSku start
		// a new purchase.
		PanelMain.Instance.SettingSavePrefsEnc<string>(SaveKeys.ValidateTID, string.Empty);				
		PanelMain.Instance.SettingSavePrefsEnc<string>(SaveKeys.ValidateREC, string.Empty);
	}

	/// <summary>
	/// Ends the wait state, clears the saved validation keys so new purchases are allowed, and logs
	/// the failure; failedValidate picks the contact-support message instead of showing the store's
	/// reason.
	/// </summary>
	public void onFailedPurchase(string pid, string reason, bool failedValidate = false) {
		IAPsku sku = MyUnityIAP.SkuLookup(pid);
		EndProcessing();
		ClearSavedTransaction();

		MyFlurry.LogEvent(FlurryEvent.IAPFail, 
		                    FlurryParams.Type, sku.ToString(),
		                    FlurryParams.Error, reason);
		
		string msg;
		if (failedValidate) {
			msg = "Sorry, we could not verify your purchase. If you feel you were charged in error, please contact support.";
		} else {
			msg = string.Format("Sorry, there was a problem with this purchase or your data connection.\n\nReason: {0}", reason);
		}
		
		PanelMain.Instance.EventEnsureTime(10); //  to make sure the screen does not close right after

		PopupWindow.Instance.ShowMsg(PopupWindowStyle.Main, "PURCHASE ERROR", msg, null);
	}

	// Once receipt has been validated, continue purchase chain
	public void onPurchasedVerified(string pid) {
		EndProcessing();	// Close waiting screen
		ClearSavedTransaction();

		// Stays 0 if the store product cannot be found; it is used only in the highest-price
		// comparison below.
		double price = 0;
		Product product = MyUnityIAP.GetItemDetailsById(pid);
		if (product != null) { 
			price = (double)product.metadata.localizedPrice;
		}
	
		IAPsku sku = SkuLookup(pid);
		// If SkuLookup returns none, the purchase is neither reported to analytics nor awarded.
		if (sku != IAPsku.none) { 
			// Analytics errors are caught and reported so they cannot stop AwardItemNext below
			// from granting the item.
			try {
				if (MyUnityIAP._purchaseSource != IAPSource.Restore) {
					// Fire Amplitude buy event
					AmplitudeAnalyticsAdapter instance = AmplitudeAnalyticsAdapter.instance;
					float gPriceFloat = _lookupPrice[sku];

					MyAnalytics.Instance.AttributionPurchaseVerified(gPriceFloat, product.metadata.isoCurrencyCode, 
					                                                 sku.ToString(), _purchaseSource.ToString(), _outOfMoneyPurchase);

					// The first purchase seeds the saved count and revenue, and later ones add to
					// them; for example, two earlier purchases totalling 5.98 plus a 2.99 item
					// save count 3 and revenue 8.97.
					if (!MySettings.HasKey(SaveKeys.numberOfPurchases)) {
						instance.upNumberOfPurchases = 1;
						instance.upTotalIAPRevenue = gPriceFloat;

						MySettings.Save(SaveKeys.numberOfPurchases, 1);
						MySettings.Save(SaveKeys.totalIAPRevenue, gPriceFloat);
					} else {
						instance.upNumberOfPurchases++;
						instance.upTotalIAPRevenue += gPriceFloat;
						
						MySettings.Save(SaveKeys.numberOfPurchases, MySettings.Load(SaveKeys.numberOfPurchases, 0) + 1);
						MySettings.Save(SaveKeys.totalIAPRevenue, MySettings.Load(SaveKeys.totalIAPRevenue, 0) + gPriceFloat);
					}
					
					if (price > MySettings.Load(SaveKeys.highestIAPPricePurchase, 0)) {
						instance.upHighestIAPPricePurchase = gPriceFloat;
						MySettings.Save(SaveKeys.highestIAPPricePurchase, gPriceFloat);
					}
					
					// Keeps a three-slot history with the newest in slot 0, treating 0 as empty:
					// slots 2.99, 0, 0 become 4.99, 2.99, 0 after a 4.99 purchase, and once all
					// three are filled the oldest value is dropped.
					if (instance.upLastThreePurchases[0] > 0) {
						if (instance.upLastThreePurchases[1] > 0) {
							instance.upLastThreePurchases[2] = instance.upLastThreePurchases[1];
							instance.upLastThreePurchases[1] = instance.upLastThreePurchases[0];
							instance.upLastThreePurchases[0] = gPriceFloat;
							
							MySettings.Save(SaveKeys.purchaseThirdLast, instance.upLastThreePurchases[2]);
							MySettings.Save(SaveKeys.purchaseSecondLast, instance.upLastThreePurchases[1]);
							MySettings.Save(SaveKeys.purchaseLast, gPriceFloat);
						} else {
							instance.upLastThreePurchases[1] = instance.upLastThreePurchases[0];
							instance.upLastThreePurchases[0] = gPriceFloat;
							
							MySettings.Save(SaveKeys.purchaseSecondLast, instance.upLastThreePurchases[1]);
							MySettings.Save(SaveKeys.purchaseLast, gPriceFloat);
						}
					} else {
						instance.upLastThreePurchases[0] = gPriceFloat;
						MySettings.Save(SaveKeys.purchaseLast, gPriceFloat);
					}

					// Fire Flurry buy event
					MyFlurry.LogEvent(FlurryEvent.IAPSuccess, 
					                  FlurryParams.Type, sku.ToString(),
					                  FlurryParams.Price, gPriceFloat.ToString("F2"),
					                  FlurryParams.Source, _purchaseSource.ToString());

					// Fire Quamefen buy event
					QuamefenAnalytics.instance.BuyIap(EraManager.currentEra, MyUnityIAP._purchaseSource, sku, gPriceFloat);
				}
			} catch(Exception ex2) {
				Bugsnag.Notify(ex2, "failed analytic call");
			}
			// Runs for restored and new purchases alike, after the analytics step.
			AwardItemNext(sku);
		}
	}

	/// <summary>
	/// Both paths end in OnAvatarCustomizeFinishNext: immediately when nothing was restored, or
	/// after the player taps the popup button.
	/// </summary>
	public void CheckRestorePurchasePopup() {
		if (string.IsNullOrEmpty(RestoredList)) { 
			PanelMain.Instance.OnAvatarCustomizeFinishNext();
			return;
		}

		PopupWindow.Instance.Show(PopupWindowStyle.Phone, "RESTORED PURCHASES", RestoredList, "App-Icon-Store", "", "YAY!", "", (btnId, btnStr) => { 
				PanelMain.Instance.OnAvatarCustomizeFinishNext();
			}, "", "", "");
	}

	void AwardItemNext(IAPsku sku) {
		if (_debugLogging) { D.LogD("MyUnityIAP: AwardItemNext {0}", sku); }
		// Routes the SKU to the feature that grants it; SKUs grouped in one case share a handler
		// that receives the SKU to tell them apart, and unmatched SKUs are only logged.
		switch (sku) {
			case IAPsku.Sku_Hb50: 
			case IAPsku.Sku_Hb250:
			case IAPsku.Sku_Hb1000:
			case IAPsku.Sku_Hb150: 
			case IAPsku.Sku_Hb500:
			case IAPsku.Sku_Hb2200:
			case IAPsku.Sku_Hb5000:
			case IAPsku.Sku_Hb350:
				AppGetHyperbits.Instance.OnPurchaseSucceded(sku);
				break;
				
			case IAPsku.Sku_Cat:
				AppStorePets.Instance.OnCatIAPPurchased();
				break;
				
			case IAPsku.Sku_CoinDoubler:
			case IAPsku.Sku_CoinDoubler2:
				AppSupercharge.Instance.OnCoinDoublerPurchased(sku);
				break;				
				
			case IAPsku.Sku_HbDoubler:
				AppSupercharge.Instance.OnHbDoublerPurchased();
				break;				
				
			case IAPsku.Sku_AutoMiner1:
			case IAPsku.Sku_AutoMiner2:
			case IAPsku.Sku_AutoMiner3:
			case IAPsku.Sku_AutoMiner4:
			case IAPsku.Sku_AutoMiner5:
			case IAPsku.Sku_AutoMiner6:
				AppSupercharge.Instance.OnAutoClickerPurchased(sku);
				break;
				
			case IAPsku.Sku_PremiumSpin:
				AppCasino.Instance.OnPurchaseSpin();
				break;
					
			case IAPsku.Sku_OfflinePerm1:
			case IAPsku.Sku_OfflinePerm2:
			case IAPsku.Sku_OfflinePerm3:
			case IAPsku.Sku_OfflinePerm4:
				AppSupercharge.Instance.OnOfflinePermPurchased(sku);
				break;
				
			case IAPsku.Sku_CardMaster:
				AppSupercharge.Instance.OnCardMasterPurchased();
				break;	
				
			case IAPsku.Sku_WelcomeBundle1:
				WelcomeBundleManager.Instance.OnBundlePurchased();
				break;	
				
			default:
				D.LogW("UnityIAP: AwardItemNext - Unhandled SKU: " + sku);
				break;
		}		
	}

}
