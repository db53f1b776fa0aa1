/*
 * Wraps Google Play in-app billing for one ad-removal product plus five coin packs and five cash
 * packs, and maps each product id to a grant amount. Start keeps the object across scene loads and
 * runs billing setup once, guarded by a static flag; OnEnable subscribes to the GoogleIABManager
 * callbacks. Once billing is reported as supported, the ad-removal id is queried. Owned items from
 * that query and newly completed purchases are then matched by id: packs are consumed and credited
 * through PreferenceManager, and CashPurchased lets listeners such as the store screen refresh. Ad
 * status goes out through AdStatusRecieved and is mirrored in the static areAdsDisabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class InAppHandler : MonoBehaviour
{

    /// <summary>
    /// Ids sent to the store. The ad-removal id is never consumed, so it stays owned; the ten pack
    /// ids are consumed after crediting, which lets them be bought again.
    /// </summary>
    public const string InAppID_AdRemoval = "mss.noads";
    public const string InAppID_Coins1 = "mss0001";
    public const string InAppID_Coins2 = "mss0002";
    public const string InAppID_Coins3 = "mss0003";
    public const string InAppID_Coins4 = "mss0004";
    public const string InAppID_Coins5 = "mss0005";
    public const string InAppID_Cash1 = "mss0006";
    public const string InAppID_Cash2 = "mss0007";
    public const string InAppID_Cash3 = "mss0008";
    public const string InAppID_Cash4 = "mss0009";
    public const string InAppID_Cash5 = "mss0010";

    /// <summary>
    /// Grant amounts, paired with the ids above by their numeric suffix. CoinsN is credited with
    /// incrementPlayerCoins and CashN with incrementPlayerCash, and both kinds are passed as the
    /// CashPurchased argument.
    /// </summary>
    readonly int Coins1 = 25;
    readonly int Coins2 = 75;
    readonly int Coins3 = 150;
    readonly int Coins4 = 275;
    readonly int Coins5 = 350;
    readonly int Cash1 = 50000;
    readonly int Cash2 = 150000;
    readonly int Cash3 = 300000;
    readonly int Cash4 = 550000;
    readonly int Cash5 = 750000;

    /// <summary>
    /// Set to true when ad removal shows up in an inventory result or a purchase; nothing in this
    /// class sets it back to false.
    /// </summary>
    public static bool areAdsDisabled = false;
    public static event System.Action<bool> AdStatusRecieved;
    public static event System.Action<int> CashPurchased;
    public static event System.Action ContinuePurchased;
    public static event System.Action AirstrikePurchased;

    /// <summary>
    /// Static guard shared by every caller of initialize, so GoogleIAB.init runs at most once even
    /// though both this Start and InAppScreenHandler.Start call it.
    /// </summary>
    static bool initialized;
    bool doneInit = false;

    bool shownOnce = false;
   
    public void Start()
    {
        // Keeping the object alive across scene loads keeps the billing callbacks subscribed,
        // because OnDisable would otherwise unhook them when the scene unloads.
        DontDestroyOnLoad(this);
        initialize();
    }
    /// <summary>
    /// Safe to call repeatedly and from any scene; calls after the first only log.
    /// </summary>
    public static void initialize(){
        if(!initialized){
				var key1 = "GOOGLE_PLAY_LICENSE_KEY_PLACEHOLDER";
            GoogleIAB.init(key1);
                Debug.Log("after init");
                initialized = true;
        }else{
            Debug.Log("InApp Already initialized.");
        }
    }
	

	
	/// <summary>
	/// Each += here is paired with a -= in OnDisable; a doubled subscription would run the
	/// crediting code twice for one purchase.
	/// </summary>
	void OnEnable()
	{
		// Listen to all events for illustration purposes
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
		AdStatusRecieved += AdStatus;
	}
	
	void AdStatus(bool status){
		print("Ad Status = "+status);
	}
	
	void OnDisable()
	{
		// Remove all event handlers
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
		AdStatusRecieved -= AdStatus;
	}

	void OnDestroy(){
		print("Script was destroyed");
	}
	void itemDataRequestFailedEvent()
	{
		Debug.Log( "itemDataRequestFailedEvent" );
	}
	
	
	void purchaseUpdatesRequestFailedEvent()
	{
		Debug.Log( "purchaseUpdatesRequestFailedEvent" );
	}
	
	
	void onSdkAvailableEvent( bool isTestMode )
	{
		Debug.Log( "onSdkAvailableEvent. isTestMode: " + isTestMode );
	}
	
	
	void onGetUserIdResponseEvent( string userId )
	{
		Debug.Log( "onGetUserIdResponseEvent: " + userId );
	}
	
	
	
	/// <summary>
	/// Only the ad-removal id is queried; the answer arrives in queryInventorySucceededEvent or
	/// queryInventoryFailedEvent.
	/// </summary>
	void billingSupportedEvent()
	{
		Debug.Log( "billingSupportedEvent" );
		var skus = new string[] { InAppID_AdRemoval };
		GoogleIAB.queryInventory( skus );
	}
	
	
	void billingNotSupportedEvent( string error )
	{
		Debug.Log( "billingNotSupportedEvent: " + error );
	}


	/// <summary>
	/// Walks the owned purchases in the inventory result. The ad-removal id publishes true; pack
	/// ids are consumed and credited exactly as in purchaseSucceededEvent, but without the tracking
	/// event.
	/// </summary>
	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		Debug.Log( string.Format( "queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ) );
		Prime31.Utils.logObject( purchases );
		Prime31.Utils.logObject( skus );
		
		// find out if the purchase was good, bad, or ugly

		for(int i =0;i<purchases.Count;i++){
			GooglePurchase purchase = purchases[i];
			// string.Equals is an ordinal, case-sensitive match; an id matching none of the
			// branches is skipped without logging.
			if(purchase.productId.Equals(InAppID_AdRemoval)){
				AdStatusRecieved(true);
				areAdsDisabled = true;
			}else if(purchase.productId.Equals(InAppID_Coins1)){
				// consumeProduct only starts the consume. Its outcome arrives in the consume
				// callbacks, which only log, while the credit on the next line is applied straight
				// away.
				GoogleIAB.consumeProduct( InAppID_Coins1 );
				PreferenceManager.incrementPlayerCoins(Coins1);
				CashPurchased(Coins1);
				
			}else if(purchase.productId.Equals(InAppID_Coins2)){
				GoogleIAB.consumeProduct( InAppID_Coins2 );
				PreferenceManager.incrementPlayerCoins(Coins2);
				CashPurchased(Coins2);
				
			}else if(purchase.productId.Equals(InAppID_Coins3)){
				GoogleIAB.consumeProduct( InAppID_Coins3 );
				PreferenceManager.incrementPlayerCoins(Coins3);
				CashPurchased(Coins3);
				
			}else if(purchase.productId.Equals(InAppID_Coins4)){
				GoogleIAB.consumeProduct( InAppID_Coins4 );
				PreferenceManager.incrementPlayerCoins(Coins4);
				CashPurchased(Coins4);
				
			}else if(purchase.productId.Equals(InAppID_Coins5)){
				GoogleIAB.consumeProduct( InAppID_Coins5 );
				PreferenceManager.incrementPlayerCoins(Coins5);
				CashPurchased(Coins5);
				
			}else if(purchase.productId.Equals(InAppID_Cash1)){
				GoogleIAB.consumeProduct( InAppID_Cash1 );
				PreferenceManager.incrementPlayerCash(Cash1);
				CashPurchased(Cash1);
				
			}else if(purchase.productId.Equals(InAppID_Cash2)){
				GoogleIAB.consumeProduct( InAppID_Cash2 );
				PreferenceManager.incrementPlayerCash(Cash2);
				CashPurchased(Cash2);
				
			}else if(purchase.productId.Equals(InAppID_Cash3)){
				GoogleIAB.consumeProduct( InAppID_Cash3 );
				PreferenceManager.incrementPlayerCash(Cash3);
				CashPurchased(Cash3);
				
			}else if(purchase.productId.Equals(InAppID_Cash4)){
				GoogleIAB.consumeProduct( InAppID_Cash4 );
				PreferenceManager.incrementPlayerCash(Cash4);
				CashPurchased(Cash4);
				
			}else if(purchase.productId.Equals(InAppID_Cash5)){
				GoogleIAB.consumeProduct( InAppID_Cash5 );
				PreferenceManager.incrementPlayerCash(Cash5);
				CashPurchased(Cash5);
				
				
			}
		}
		// False is published only when no ad-removal purchase has been seen in this result or in
		// any earlier one, so a listener never receives false after ads were disabled.
		if(!areAdsDisabled){
			AdStatusRecieved(false);
		}
	
	}

	
	
	/// <summary>
	/// A failed query is treated as "ads stay on" unless ad removal was already recorded during
	/// this run.
	/// </summary>
	void queryInventoryFailedEvent( string error )
	{
		Debug.Log( "queryInventoryFailedEvent: " + error );
		if(!areAdsDisabled){
			AdStatusRecieved(false);
		}
	}
	
	
	/// <summary>
	/// Logs only; nothing is credited until purchaseSucceededEvent arrives.
	/// </summary>
	void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature )
	{
		Debug.Log( "purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature );
	}
	
	
	/// <summary>
	/// Credits a completed purchase and reports it. For pack ids the event string is "Level", the
	/// current level number, and the amount; for example, level 4 buying the first coin pack sends
	/// "Level4:Coins25:Success".
	/// </summary>
	void purchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log( "purchaseSucceededEvent: " + purchase );
		
		if(purchase.productId.Equals(InAppID_AdRemoval)){
			AdStatusRecieved(true);
			areAdsDisabled = true;
			// This string starts with the bare number, for example "4:RemoveAds:Success", with no
			// "Level" prefix.
			GA.API.Design.NewEvent(PreferenceManager.getLevelNumber().ToString()+":RemoveAds:Success");
			
					
		}else if(purchase.productId.Equals(InAppID_Coins1)){
			GoogleIAB.consumeProduct(InAppID_Coins1);
			PreferenceManager.incrementPlayerCoins(Coins1);
			GA.API.Design.NewEvent("Level"+PreferenceManager.getLevelNumber().ToString()+":Coins25:Success");
			CashPurchased(Coins1);
			
		}else if(purchase.productId.Equals(InAppID_Coins2)){
			GoogleIAB.consumeProduct(InAppID_Coins2);
			PreferenceManager.incrementPlayerCoins(Coins2);
			GA.API.Design.NewEvent("Level"+PreferenceManager.getLevelNumber().ToString()+":Coins75:Success");
			CashPurchased(Coins2);
			
		}else if(purchase.productId.Equals(InAppID_Coins3)){
			GoogleIAB.consumeProduct(InAppID_Coins3);
			PreferenceManager.incrementPlayerCoins(Coins3);
			GA.API.Design.NewEvent("Level"+PreferenceManager.getLevelNumber().ToString()+":Coins150:Success");
			CashPurchased(Coins3);
			
		}else if(purchase.productId.Equals(InAppID_Coins4)){
			GoogleIAB.consumeProduct(InAppID_Coins4);
			PreferenceManager.incrementPlayerCoins(Coins4);
			GA.API.Design.NewEvent("Level"+PreferenceManager.getLevelNumber().ToString()+":Coins275:Success");
			CashPurchased(Coins4);
			
		}else if(purchase.productId.Equals(InAppID_Coins5)){
			GoogleIAB.consumeProduct(InAppID_Coins5);
			PreferenceManager.incrementPlayerCoins(Coins5);
			GA.API.Design.NewEvent("Level"+PreferenceManager.getLevelNumber().ToString()+":Coins350:Success");
			CashPurchased(Coins5);
			
		}else if(purchase.productId.Equals(InAppID_Cash1)){
			GoogleIAB.consumeProduct(InAppID_Cash1);
			PreferenceManager.incrementPlayerCash(Cash1);
			GA.API.Design.NewEvent("Level"+PreferenceManager.getLevelNumber().ToString()+":Cash50000:Success");
			CashPurchased(Cash1);							
			
		}else if(purchase.productId.Equals(InAppID_Cash2)){
			GoogleIAB.consumeProduct(InAppID_Cash2);
			PreferenceManager.incrementPlayerCash(Cash2);
			GA.API.Design.NewEvent("Level"+PreferenceManager.getLevelNumber().ToString()+":Cash150000:Success");
			CashPurchased(Cash2);
			
		}else if(purchase.productId.Equals(InAppID_Cash3)){
			GoogleIAB.consumeProduct(InAppID_Cash3);
			PreferenceManager.incrementPlayerCash(Cash3);
			GA.API.Design.NewEvent("Level"+PreferenceManager.getLevelNumber().ToString()+":Cash300000:Success");
			CashPurchased(Cash3);
			
		}else if(purchase.productId.Equals(InAppID_Cash4)){
			GoogleIAB.consumeProduct(InAppID_Cash4);
			PreferenceManager.incrementPlayerCash(Cash4);
			GA.API.Design.NewEvent("Level"+PreferenceManager.getLevelNumber().ToString()+":Cash550000:Success");
			CashPurchased(Cash4);
			
		}else if(purchase.productId.Equals(InAppID_Cash5)){
			GoogleIAB.consumeProduct(InAppID_Cash5);
			PreferenceManager.incrementPlayerCash(Cash5);
			GA.API.Design.NewEvent("Level"+PreferenceManager.getLevelNumber().ToString()+":Cash750000:Success");
			CashPurchased(Cash5);
				
		}
	}
	
	
	/// <summary>
	/// Nothing is credited and no event is raised for a failed purchase.
	/// </summary>
	void purchaseFailedEvent( string error )
	{
		Debug.Log( "purchaseFailedEvent: " + error );
	}
	
	
	void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log( "consumePurchaseSucceededEvent: " + purchase );
	}
	
	
	void consumePurchaseFailedEvent( string error )
	{
		Debug.Log( "consumePurchaseFailedEvent: " + error );
	}

	
	/// <summary>
	/// These static starters let UI code begin a purchase without holding a reference to this
	/// component. The result comes back through purchaseSucceededEvent or purchaseFailedEvent on
	/// the subscribed instance.
	/// </summary>
	public static void Purchase_AdRemoval(){
		Debug.Log("Purchasing ad removal");
		GoogleIAB.purchaseProduct(InAppID_AdRemoval);
	}
	public static void Purchase_Coins1(){
        GoogleIAB.purchaseProduct(InAppID_Coins1);
	}
	
	public static void Purchase_Coins2(){
		GoogleIAB.purchaseProduct(InAppID_Coins2);
	}
	
	public static void Purchase_Coins3(){
		GoogleIAB.purchaseProduct(InAppID_Coins3);
	}
	
	public static void Purchase_Coins4(){
		GoogleIAB.purchaseProduct(InAppID_Coins4);
	}
	public static void Purchase_Coins5(){
		GoogleIAB.purchaseProduct(InAppID_Coins5);
	}
	
	public static void Purchase_Cash1(){
		GoogleIAB.purchaseProduct(InAppID_Cash1);
	}
	
	public static void Purchase_Cash2(){
		GoogleIAB.purchaseProduct(InAppID_Cash2);
	}
	
	public static void Purchase_Cash3(){
		GoogleIAB.purchaseProduct(InAppID_Cash3);
	}
	
	public static void Purchase_Cash4(){
		GoogleIAB.purchaseProduct(InAppID_Cash4);
	}
	public static void Purchase_Cash5(){
        GoogleIAB.purchaseProduct(InAppID_Cash5);
	}

	/// <summary>
	/// Runs the same query as billingSupportedEvent, so a restored ad removal flows through
	/// queryInventorySucceededEvent and flips areAdsDisabled.
	/// </summary>
	public static void RestorePurchases()
	{
		GoogleIAB.queryInventory( new string[] { InAppID_AdRemoval } );
	}


	#region Store Kit product purchasing

	/// <summary>
	/// Matches the same ids as the Google handlers and raises the events with the same amounts, but
	/// it neither consumes nor credits PreferenceManager here.
	/// </summary>
	void purchaseSuccessfulEvent_iOS( string productID )
	{
		Debug.Log( "*****purchaseSuccessfulEvent: " + productID );
		if(productID.Equals(InAppID_AdRemoval)){
			   		AdStatusRecieved(true);
                   	areAdsDisabled = true;                   
		}else if(productID.Equals(InAppID_Coins1)){
            CashPurchased(Coins1);			
		}else if(productID.Equals(InAppID_Coins2)){
            CashPurchased(Coins2);			
		}else if(productID.Equals(InAppID_Coins3)){
            CashPurchased(Coins3);			
		}else if(productID.Equals(InAppID_Coins4)){
            CashPurchased(Coins4);			
		}else if(productID.Equals(InAppID_Coins5)){
            CashPurchased(Coins5);			
		}else if(productID.Equals(InAppID_Cash1)){
            CashPurchased(Cash1);			
		}else if(productID.Equals(InAppID_Cash2)){
            CashPurchased(Cash2);			
		}else if(productID.Equals(InAppID_Cash3)){
            CashPurchased(Cash3);			
		}else if(productID.Equals(InAppID_Cash4)){
            CashPurchased(Cash4);			
		}else if(productID.Equals(InAppID_Cash5)){
            CashPurchased(Cash5);			
		}
	
	}
	

	/// <summary>
	/// Logs the failure only; the productID argument is not used.
	/// </summary>
	void purchaseFailureEvent_iOS( string productID )
	{
		Debug.Log("IOS: ******Store purchase fail");
	}

	#endregion
	
}
