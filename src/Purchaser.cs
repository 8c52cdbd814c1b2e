/*
 * Sells eleven non-consumable level unlocks through Unity IAP and records ownership both in
 * PlayerPrefs flags and in the visibility of buy buttons. Awake keeps one persistent instance, and
 * Start calls InitializePurchasing, which registers each product with one Apple and one Google
 * store ID and passes this object to UnityPurchasing as the listener. addListeners and
 * setIAPPricing dereference the fields that setSceneObjects fills, so that method must run first
 * in each scene, and setIAPPricing also needs the controller stored by OnInitialized. A button
 * click runs a Buy_ method, which stores a name and price in GameManager and starts the purchase;
 * ProcessPurchase then sets the ownership flag, hides the button and starts a coroutine that posts
 * the sale to a web endpoint. The pleaseWait object is shown while a store request is pending and
 * hidden again on success, failure or early return.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;
using UnityEngine.Networking;
public class Purchaser : MonoBehaviour, IDetailedStoreListener
{
	
	/// <summary>
	/// Holds the first instance created; Awake destroys the GameObject of any later instance.
	/// </summary>
	private static Purchaser playerInstance;
	private IStoreController m_StoreController;          // The Unity Purchasing system.
	/// <summary>
	/// Set in OnInitialized, used by RestorePurchases, and required to be non-null by
	/// IsInitialized.
	/// </summary>
	private IAppleExtensions m_AppleExtensions;
	
	/// <summary>
	/// Generic product IDs used in AddProduct, WithID and the ProcessPurchase comparisons; the
	/// store-specific IDs below are mapped onto these, and san_diego holds "sandiego".
	/// </summary>
	private static string toronto_island ="toronto_island" ;
	private static string rocky_mountain ="rocky_mountain" ;
	private static string laguardia ="laguardia" ;
	private static string vancouver ="vancouver" ;
	private static string castlegar ="castlegar" ;
	private static string los_angeles ="los_angeles" ;
	private static string boston ="boston" ;
	private static string seattle ="seattle" ;
	private static string gibraltar ="gibraltar" ;
	private static string san_diego = "sandiego";
	private static string dallas = "dallas";
	
	
	 /// <summary>
	 /// InitializePurchasing does not read these; it maps the mac_ IDs, which hold identical
	 /// strings, to AppleAppStore.
	 /// </summary>
	 private static string iOS_toronto_island    = "com.evsarex.ios_airportmadness3d_toronto_island_b";
	 private static string iOS_rocky_mountain    = "com.evsarex.ios_airportmadness3d_rocky_mountain_b";
	 private static string iOS_laguardia = "com.evsarex.ios_airportmadness3d_laguardia_b";
	 private static string iOS_vancouver = "com.evsarex.ios_airportmadness3d_vancouver_b";
	 private static string iOS_castlegar = "com.evsarex.ios_airportmadness3d_castlegar_b";
	 private static string iOS_los_angeles = "com.evsarex.ios_airportmadness3d_los_angeles_b";
	 private static string iOS_boston = "com.evsarex.ios_airportmadness3d_boston_b";
	 private static string iOS_seattle = "com.evsarex.ios_airportmadness3d_seattle_b";
	 private static string iOS_gibraltar = "com.evsarex.ios_airportmadness3d_gibraltar_b";
	 private static string iOS_sandiego = "com.evsarex.ios_airportmadness3d_sandiego_b";
	 private static string iOS_dallas = "com.evsarex.ios_airportmadness3d_dallas_b";

	//mac os x
	 private static string mac_toronto_island    = "com.evsarex.ios_airportmadness3d_toronto_island_b";
	 private static string mac_rocky_mountain    = "com.evsarex.ios_airportmadness3d_rocky_mountain_b";
	 private static string mac_laguardia = "com.evsarex.ios_airportmadness3d_laguardia_b";
	 private static string mac_vancouver = "com.evsarex.ios_airportmadness3d_vancouver_b";
	 private static string mac_castlegar = "com.evsarex.ios_airportmadness3d_castlegar_b";
	 private static string mac_los_angeles = "com.evsarex.ios_airportmadness3d_los_angeles_b";
	 private static string mac_boston = "com.evsarex.ios_airportmadness3d_boston_b";
	 private static string mac_seattle = "com.evsarex.ios_airportmadness3d_seattle_b";
	 private static string mac_gibraltar = "com.evsarex.ios_airportmadness3d_gibraltar_b";
	 private static string mac_sandiego = "com.evsarex.ios_airportmadness3d_sandiego_b";
	 private static string mac_dallas = "com.evsarex.ios_airportmadness3d_dallas_b";
	
	// Android
	 private static string android_toronto_island    = "com.evsarex.android_airportmadness3d_toronto_island";
	 /// <summary>
	 /// Registered against GooglePlay.Name in InitializePurchasing, each paired with the generic ID
	 /// of the same level.
	 /// </summary>
	 private static string android_rocky_mountain = "com.evsarex.android_airportmadness3d_rocky_mountain";
	 private static string android_laguardia = "com.evsarex.android_airportmadness3d_laguardia";
	 private static string android_vancouver = "com.evsarex.android_airportmadness3d_vancouver";
	 private static string android_castlegar = "com.evsarex.android_airportmadness3d_castlegar";
	 private static string android_los_angeles = "com.evsarex.android_airportmadness3d_los_angeles";
	 private static string android_boston = "com.evsarex.android_airportmadness3d_boston";
	 private static string android_seattle = "com.evsarex.android_airportmadness3d_seattle";
	 private static string android_gibraltar = "com.evsarex.android_airportmadness3d_gibraltar";
	 private static string android_sandiego = "com.evsarex.android_airportmadness3d_sandiego";
	 private static string android_dallas = "com.evsarex.android_airportmadness3d_dallas";

	//scene objects
	private GameObject TorontoIsland_buy; 
	/// <summary>
	/// Buy buttons filled by setSceneObjects; addListeners wires their clicks, and ProcessPurchase
	/// and checkForUnlockedLevels deactivate them once a level is owned.
	/// </summary>
	private GameObject RockyMountain_buy;
	private GameObject LaGuardia_buy;
	private GameObject Vancouver_buy;
	private GameObject Castlegar_buy;
	private GameObject LosAngeles_buy;
	private GameObject Boston_buy;
	private GameObject Seattle_buy;
	private GameObject Gibraltar_buy;
	private GameObject SanDiego_buy;
	private GameObject Dallas_buy;
	
	private GameObject RestorePurchasesButton;
	
	
	/// <summary>
	/// Overlay shown while a store request is in flight; every show or hide below is skipped when
	/// this is null.
	/// </summary>
	private GameObject pleaseWaitText;
	
	
	//text
	private Text TorontoIsland_buy_text;  
	/// <summary>
	/// Label children of the buy buttons, which setIAPPricing overwrites with the store's price
	/// string.
	/// </summary>
	private Text RockyMountain_buy_text;
	private Text LaGuardia_buy_text;
	private Text Vancouver_buy_text;
	private Text Castlegar_buy_text;
	private Text LosAngeles_buy_text;
	private Text Boston_buy_text;
	private Text Seattle_buy_text;
	private Text Gibraltar_buy_text;
	private Text SanDiego_buy_text;
	private Text Dallas_buy_text;
	
	//sale text
	private GameObject TorontoIsland_buy_sale; 
	/// <summary>
	/// Child objects named "sale" under each button; setIAPPricing deactivates the first seven.
	/// </summary>
	private GameObject RockyMountain_buy_sale;
	private GameObject LaGuardia_buy_sale;
	private GameObject Vancouver_buy_sale;
	private GameObject Castlegar_buy_sale;
	private GameObject LosAngeles_buy_sale;
	private GameObject Boston_buy_sale;
	private GameObject Seattle_buy_sale;
	private GameObject Gibraltar_buy_sale;
	private GameObject SanDiego_buy_sale;
	private GameObject Dallas_buy_sale;
	
	public void setSceneObjects(){
		// GameObject.Find only returns active objects, so a button that checkForUnlockedLevels has
		// already hidden in this scene comes back null here.
		Debug.Log ("SetSceneObjects");
		TorontoIsland_buy = GameObject.Find("TorontoIsland_buy"); 
		RockyMountain_buy = GameObject.Find("RockyMountain_buy");
		LaGuardia_buy = GameObject.Find("LaGuardia_buy");
		Vancouver_buy = GameObject.Find("Vancouver_buy");
		Castlegar_buy = GameObject.Find("Castlegar_buy");
		LosAngeles_buy = GameObject.Find("LosAngeles_buy");
		Boston_buy = GameObject.Find("Boston_buy");
		Seattle_buy = GameObject.Find("Seattle_buy");
		Gibraltar_buy = GameObject.Find("Gibraltar_buy");
		SanDiego_buy = GameObject.Find("SanDiego_buy");
		Dallas_buy = GameObject.Find("Dallas_buy");
		
		RestorePurchasesButton = GameObject.Find("RestorePurchasesButton");
		
		
		pleaseWaitText = GameObject.Find("pleaseWait");
		
		//text
		TorontoIsland_buy_text = GameObject.Find("TorontoIsland_buy/Text").GetComponent<Text> (); 
		// A path such as "Boston_buy/Text" finds the child named Text under Boston_buy; if either
		// object is missing or inactive, Find returns null and the GetComponent call throws a
		// NullReferenceException.
		RockyMountain_buy_text = GameObject.Find("RockyMountain_buy/Text").GetComponent<Text> ();
		LaGuardia_buy_text = GameObject.Find("LaGuardia_buy/Text").GetComponent<Text> ();
		Vancouver_buy_text = GameObject.Find("Vancouver_buy/Text").GetComponent<Text> ();
		Castlegar_buy_text= GameObject.Find("Castlegar_buy/Text").GetComponent<Text> ();
		LosAngeles_buy_text = GameObject.Find("LosAngeles_buy/Text").GetComponent<Text> ();
		Boston_buy_text = GameObject.Find("Boston_buy/Text").GetComponent<Text> ();
		Seattle_buy_text = GameObject.Find("Seattle_buy/Text").GetComponent<Text> ();
		Gibraltar_buy_text = GameObject.Find("Gibraltar_buy/Text").GetComponent<Text> ();
		SanDiego_buy_text = GameObject.Find("SanDiego_buy/Text").GetComponent<Text> ();
		Dallas_buy_text = GameObject.Find("Dallas_buy/Text").GetComponent<Text> ();
		
		//sale text
		TorontoIsland_buy_sale = GameObject.Find("TorontoIsland_buy/sale"); 
		RockyMountain_buy_sale = GameObject.Find("RockyMountain_buy/sale");
		LaGuardia_buy_sale = GameObject.Find("LaGuardia_buy/sale");
		Vancouver_buy_sale= GameObject.Find("Vancouver_buy/sale");
		Castlegar_buy_sale = GameObject.Find("Castlegar_buy/sale");
		LosAngeles_buy_sale = GameObject.Find("LosAngeles_buy/sale");
		Boston_buy_sale = GameObject.Find("Boston_buy/sale");
		Seattle_buy_sale = GameObject.Find("Seattle_buy/sale");
		Gibraltar_buy_sale = GameObject.Find("Gibraltar_buy/sale");
		SanDiego_buy_sale = GameObject.Find("SanDiego_buy/sale");
		Dallas_buy_sale = GameObject.Find("Dallas_buy/sale");
		
		// The overlay starts hidden, but Find must first see it active, or this field stays null
		// and every later show and hide is skipped.
		if (pleaseWaitText != null) {
			pleaseWaitText.SetActive(false);
		}
	}
	
	//add listeners to buttons
	public void addListeners()
	{
		// Each lambda calls the matching Buy_ method; every call of addListeners adds another
		// listener, so a second call on the same buttons makes one click start two purchases.
		TorontoIsland_buy.GetComponent<Button> ().onClick.AddListener (() => {Buy_toronto_island();});
		RockyMountain_buy.GetComponent<Button> ().onClick.AddListener (() => {Buy_rocky_mountain();});
		LaGuardia_buy.GetComponent<Button> ().onClick.AddListener (() => {Buy_laguardia();});
		Vancouver_buy.GetComponent<Button> ().onClick.AddListener (() => {Buy_vancouver();});
		Castlegar_buy.GetComponent<Button> ().onClick.AddListener (() => {Buy_castlegar();});
		LosAngeles_buy.GetComponent<Button> ().onClick.AddListener (() => {Buy_los_angeles();});
		Boston_buy.GetComponent<Button> ().onClick.AddListener (() => {Buy_boston();});
		Seattle_buy.GetComponent<Button> ().onClick.AddListener (() => {Buy_seattle();});
		Gibraltar_buy.GetComponent<Button> ().onClick.AddListener (() => {Buy_gibraltar();});
		SanDiego_buy.GetComponent<Button> ().onClick.AddListener (() => {Buy_san_diego();});
		Dallas_buy.GetComponent<Button> ().onClick.AddListener (() => {Buy_dallas();});
		
		
		if (RestorePurchasesButton != null) {
			RestorePurchasesButton.GetComponent<Button> ().onClick.AddListener (() => {
				RestorePurchases ();
			});
		}
	}

	public void removeListeners()
	{
		TorontoIsland_buy.GetComponent<Button> ().onClick.RemoveListener (() => {Buy_toronto_island();});
		RockyMountain_buy.GetComponent<Button> ().onClick.RemoveListener (() => {Buy_rocky_mountain();});
		LaGuardia_buy.GetComponent<Button> ().onClick.RemoveListener (() => {Buy_laguardia();});
		Vancouver_buy.GetComponent<Button> ().onClick.RemoveListener (() => {Buy_vancouver();});
		Castlegar_buy.GetComponent<Button> ().onClick.RemoveListener (() => {Buy_castlegar();});
		LosAngeles_buy.GetComponent<Button> ().onClick.RemoveListener (() => {Buy_los_angeles();});
		Boston_buy.GetComponent<Button> ().onClick.RemoveListener (() => {Buy_boston();});
		Seattle_buy.GetComponent<Button> ().onClick.RemoveListener (() => {Buy_seattle();});
		Gibraltar_buy.GetComponent<Button> ().onClick.RemoveListener (() => {Buy_gibraltar();});
		SanDiego_buy.GetComponent<Button> ().onClick.RemoveListener (() => {Buy_san_diego();});
		Dallas_buy.GetComponent<Button> ().onClick.RemoveListener (() => {Buy_dallas();});

		
		
		if (RestorePurchasesButton != null) {
			RestorePurchasesButton.GetComponent<Button> ().onClick.RemoveListener (() => {
				RestorePurchases ();
			});
		}
	}
	
	void Awake() {
        // The persistent instance keeps its store connection across scene loads, while its
        // scene-object fields refer to the previous scene's objects until setSceneObjects runs
        // again.
        DontDestroyOnLoad(this);
        
        if (playerInstance == null)
        {
            playerInstance = this;
        }else{
            Destroy(this.gameObject);
		}
	}
	// Use this for initialization
	void Start () {
    	
    	// GetInt returns 0 for a missing key, so a fresh install never takes this branch; the
    	// restore button is moved 1000 units left of its anchor rather than deactivated, and this
    	// only has an effect if setSceneObjects has already run.
    	if(PlayerPrefs.GetInt("playerOwns_TorontoIsland") == 1
			&& PlayerPrefs.GetInt("playerOwns_RockyMountain") == 1
			&& PlayerPrefs.GetInt("playerOwns_LaGuardia") == 1
			&& PlayerPrefs.GetInt("playerOwns_Vancouver") == 1
			&& PlayerPrefs.GetInt("playerOwns_Castlegar") == 1
			&& PlayerPrefs.GetInt("playerOwns_LosAngeles") == 1
			&& PlayerPrefs.GetInt("playerOwns_Boston") == 1
			&& PlayerPrefs.GetInt("playerOwns_Seattle") == 1)
    	{
       		if(RestorePurchasesButton != null)
	    	{
	    		RestorePurchasesButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(-1000, 0);
	    	}
    	}
    	if (m_StoreController == null)
        {
            // Begin to configure our connection to Purchasing
            InitializePurchasing();
        }
    }

public void InitializePurchasing() 
{
     // Returns early if both store references are already set, so repeated calls do not start a
     // second initialization.
     if (IsInitialized())
     {
        return;
     }
      
      var builder = ConfigurationBuilder.Instance (StandardPurchasingModule.Instance());
      // Each AddProduct maps the generic ID to one ID per store, and the store the app runs on
      // uses its own entry; WithID and ProcessPurchase keep working with the generic ID.
      builder.AddProduct(toronto_island, ProductType.NonConsumable,
         new IDs(){
         { mac_toronto_island, AppleAppStore.Name },
         { android_toronto_island, GooglePlay.Name }
        });
      builder.AddProduct(rocky_mountain, ProductType.NonConsumable,
         new IDs(){
         { mac_rocky_mountain, AppleAppStore.Name },
         { android_rocky_mountain, GooglePlay.Name }
        });
      builder.AddProduct(laguardia, ProductType.NonConsumable,
         new IDs(){
         { mac_laguardia, AppleAppStore.Name },
         { android_laguardia, GooglePlay.Name }
        });
      builder.AddProduct(vancouver, ProductType.NonConsumable,
         new IDs(){
         { mac_vancouver, AppleAppStore.Name },
         { android_vancouver, GooglePlay.Name }
        });
      builder.AddProduct(castlegar, ProductType.NonConsumable,
         new IDs(){
         { mac_castlegar, AppleAppStore.Name },
         { android_castlegar, GooglePlay.Name }
        });
      builder.AddProduct(los_angeles, ProductType.NonConsumable,
         new IDs(){
         { mac_los_angeles, AppleAppStore.Name },
         { android_los_angeles, GooglePlay.Name }
        });
      builder.AddProduct(boston, ProductType.NonConsumable,
         new IDs(){
         { mac_boston, AppleAppStore.Name },
         { android_boston, GooglePlay.Name }
        });
      builder.AddProduct(seattle, ProductType.NonConsumable,
         new IDs(){
         { mac_seattle, AppleAppStore.Name },
         { android_seattle, GooglePlay.Name }
        });
      builder.AddProduct(gibraltar, ProductType.NonConsumable,
         new IDs(){
         { mac_gibraltar, AppleAppStore.Name },
         { android_gibraltar, GooglePlay.Name }
        });
      builder.AddProduct(san_diego, ProductType.NonConsumable,
         new IDs(){
         { mac_sandiego, AppleAppStore.Name },
         { android_sandiego, GooglePlay.Name }
        });
      builder.AddProduct(dallas, ProductType.NonConsumable,
         new IDs(){
         { mac_dallas, AppleAppStore.Name },
         { android_dallas, GooglePlay.Name }
        });

    // Initialization is asynchronous, and the result arrives in OnInitialized or
    // OnInitializeFailed; until then IsInitialized is false and BuyProductID and RestorePurchases
    // return early.
    UnityPurchasing.Initialize(this, builder);
 }

public void OnInitialized (IStoreController controller, IExtensionProvider extensions)
{
	Debug.Log("OnInitialized()");
	
	
		Debug.Log ("OnInitialized: PASS");
		
        // Purchasing has succeeded initializing. Collect our Purchasing references.
		m_StoreController = controller;
        // IsInitialized becomes true only once both this and the controller are stored.
        m_AppleExtensions = extensions.GetExtension<IAppleExtensions> ();
}


public void RestorePurchases()
{
        // Returns before the overlay or the button check is touched.
        if (!IsInitialized())
        {
            Debug.Log ("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer || 
        	Application.platform == RuntimePlatform.OSXPlayer) {
            // ... begin restoring purchases
            Debug.Log ("RestorePurchases started ...");

            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool, string> below, and ProcessPurchase if there are previously purchased products to restore.
            m_AppleExtensions.RestoreTransactions ((success, error) => OnRestore(success, error));
        } else {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log ("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
if (pleaseWaitText != null) {
			Debug.Log ("pleaseWaitText.SetActive(false)");
			pleaseWaitText.SetActive(true);
		}
// Hides the buttons of levels already flagged as owned; products returned by the restore arrive
// later through ProcessPurchase, which sets their flags and hides their buttons.
checkForUnlockedLevels();
	}
	
	// This is called after a user attempts to restore purchases.
	// We are notified of the status of the restore procedure.
	void OnRestore(bool success, string error)
	{
		// Only logs the outcome; any ownership changes come from the ProcessPurchase calls the
		// restore triggers.
		string _message = "";
		if (success) {
			_message = "Restore Successful";
		} else {
			_message = "Restore Failed with error: "+error;
		}
		Debug.Log(_message);
	}
	
	//show/hide purchaseable islands depending on whether user already owns them
	public void checkForUnlockedLevels(){

		// A button is deactivated when its PlayerPrefs flag is 1 and is never reactivated here;
		// null fields, as before setSceneObjects, are skipped, so this can run at any time.
		if (PlayerPrefs.GetInt("playerOwns_TorontoIsland")==1 && TorontoIsland_buy != null) {
			TorontoIsland_buy.SetActive(false);
		}
		if (PlayerPrefs.GetInt("playerOwns_RockyMountain")==1 && RockyMountain_buy != null) {
			RockyMountain_buy.SetActive(false);
		}
		if (PlayerPrefs.GetInt("playerOwns_LaGuardia")==1 && LaGuardia_buy != null) {
			LaGuardia_buy.SetActive(false);
		}
		if (PlayerPrefs.GetInt("playerOwns_Vancouver")==1 && Vancouver_buy != null) {
			Vancouver_buy.SetActive(false);
		}
		if (PlayerPrefs.GetInt("playerOwns_Castlegar")==1 && Castlegar_buy != null) {
			Castlegar_buy.SetActive(false);
		}
		if (PlayerPrefs.GetInt("playerOwns_LosAngeles")==1 && LosAngeles_buy != null) {
			LosAngeles_buy.SetActive(false);
		}
		if (PlayerPrefs.GetInt("playerOwns_Boston")==1 && Boston_buy != null) {
			Boston_buy.SetActive(false);
		}
		if (PlayerPrefs.GetInt("playerOwns_Seattle")==1 && Seattle_buy != null) {
			Seattle_buy.SetActive(false);
		}
		if (PlayerPrefs.GetInt("playerOwns_Gibraltar")==1 && Gibraltar_buy != null) {
			Gibraltar_buy.SetActive(false);
		}
		if (PlayerPrefs.GetInt("playerOwns_SanDiego")==1 && SanDiego_buy != null) {
			SanDiego_buy.SetActive(false);
		}
		if (PlayerPrefs.GetInt("playerOwns_Dallas")==1 && Dallas_buy != null) {
			Dallas_buy.SetActive(false);
		}
		// This is where the overlay is hidden after a restore or a processed purchase.
		if (pleaseWaitText != null) {
			pleaseWaitText.SetActive(false);
		}
	}

 private bool IsInitialized()
 {
     // Both references are assigned together in OnInitialized, so either both checks pass or
     // neither does.
     return m_StoreController != null && m_AppleExtensions != null;
 }
 
 // Giant pile of Buy methods //
 public void Buy_toronto_island(){
 // Each Buy_ method records a sale name and a fixed price string in GameManager statics before
 // starting the purchase; sendPurchaseInfoToDatabase reads them later, so the name and price
 // posted for a sale are whatever the most recent Buy_ call set.
 GameManager.currentPurchase_name="google_am3d1_torontoisland";
 GameManager.currentPurchase_price = "USD$3.99";
 BuyProductID(toronto_island);
 }
 public void Buy_rocky_mountain(){
 GameManager.currentPurchase_name="google_am3d1_rockymountain";
 GameManager.currentPurchase_price = "USD$3.99";
 BuyProductID(rocky_mountain);
 }
 public void Buy_laguardia(){
 GameManager.currentPurchase_name="google_am3d1_laguardia";
 GameManager.currentPurchase_price = "USD$3.99";
 BuyProductID(laguardia);
 }
 public void Buy_vancouver(){
  GameManager.currentPurchase_name="google_am3d1_vancouver";
  GameManager.currentPurchase_price = "USD$3.99";
 BuyProductID(vancouver);
 }
 public void Buy_castlegar(){
 GameManager.currentPurchase_name="google_am3d1_castlegar";
 GameManager.currentPurchase_price = "USD$3.99";
 BuyProductID(castlegar);
 }
 public void Buy_boston(){
  GameManager.currentPurchase_name="google_am3d1_boston";
  GameManager.currentPurchase_price = "USD$3.99";
 BuyProductID(boston);
 }
 public void Buy_los_angeles(){
  GameManager.currentPurchase_name="google_am3d1_losangeles";
  GameManager.currentPurchase_price = "USD$3.99";
 BuyProductID(los_angeles);
 }
 public void Buy_seattle(){
  GameManager.currentPurchase_name="google_am3d1_seattle";
  GameManager.currentPurchase_price = "USD$3.99";
 BuyProductID(seattle);
 }
 public void Buy_gibraltar(){
 GameManager.currentPurchase_name="google_am3d1_gibraltar";
 GameManager.currentPurchase_price = "USD$3.99";
 BuyProductID(gibraltar);
 }
 public void Buy_san_diego(){
 GameManager.currentPurchase_name="google_am3d1_san_diego";
 GameManager.currentPurchase_price = "USD$3.99";
 BuyProductID(san_diego);
 }
 public void Buy_dallas(){
 GameManager.currentPurchase_name="google_am3d1_dallas";
 GameManager.currentPurchase_price = "USD$3.99";
 BuyProductID(dallas);
 }
 
 
 void BuyProductID(string productId)
    {
    	// Shows the overlay first; each path below that does not reach InitiatePurchase hides it
    	// again, and for a purchase that starts, ProcessPurchase or OnPurchaseFailed hides it.
    	try{
	    	if (pleaseWaitText != null){
						
						pleaseWaitText.SetActive(true);
					}
    	}catch(Exception){
    	}
        // Any exception from the lookup or from InitiatePurchase is caught, logged, and ends with
        // the overlay hidden.
        try {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing 
            // system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                // WithID returns null when the generic ID is not in the catalog, and
                // availableToPurchase is false when the current store did not return the product;
                // both lead to the branch below.
                Debug.Log (string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                // asynchronously.
                m_StoreController.InitiatePurchase (product);
            }
            else
            {
                Debug.Log ("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
				if (pleaseWaitText != null) {
				
						pleaseWaitText.SetActive(false);
					}
            }
        }
        // Otherwise ...
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
            // retrying initiailization.
            Debug.Log ("BuyProductID FAIL. Not initialized.");
			if (pleaseWaitText != null) {
				
						pleaseWaitText.SetActive(false);
					}
        }
        
        }catch (Exception e) {
			// Unexpected exception
            Debug.Log("BuyProductID: FAIL. Exception during purchase. " + e);
			if (pleaseWaitText != null) {
				
						pleaseWaitText.SetActive(false);
					}
        } 
    }

	//load default pricing OR prices from storekit
	public void setIAPPricing() {
	// Dereferences m_StoreController without a check, so it must run after OnInitialized, and the
	// label fields must be set by setSceneObjects.
	Debug.Log("purchaser sets prices");
		
	TorontoIsland_buy_text.text = "USD$3.99";  
	RockyMountain_buy_text.text = "USD$3.99";
	LaGuardia_buy_text.text = "USD$3.99";
	Vancouver_buy_text.text = "USD$3.99";
	Castlegar_buy_text.text= "USD$3.99";
	LosAngeles_buy_text.text = "USD$3.99";
	Boston_buy_text.text = "USD$3.99";
	
	// localizedPriceString is the store's price formatted for the device locale, and it replaces
	// the label of each of the eleven buttons.
	TorontoIsland_buy_text.text = m_StoreController.products.WithID(toronto_island).metadata.localizedPriceString;
	RockyMountain_buy_text.text = m_StoreController.products.WithID(rocky_mountain).metadata.localizedPriceString;
	LaGuardia_buy_text.text = m_StoreController.products.WithID(laguardia).metadata.localizedPriceString;
	Vancouver_buy_text.text = m_StoreController.products.WithID(vancouver).metadata.localizedPriceString;
	Castlegar_buy_text.text= m_StoreController.products.WithID(castlegar).metadata.localizedPriceString;
	LosAngeles_buy_text.text = m_StoreController.products.WithID(los_angeles).metadata.localizedPriceString;
	Boston_buy_text.text = m_StoreController.products.WithID(boston).metadata.localizedPriceString;
	Seattle_buy_text.text = m_StoreController.products.WithID(seattle).metadata.localizedPriceString;
	Gibraltar_buy_text.text = m_StoreController.products.WithID(gibraltar).metadata.localizedPriceString;
	SanDiego_buy_text.text = m_StoreController.products.WithID(san_diego).metadata.localizedPriceString;
	Dallas_buy_text.text = m_StoreController.products.WithID(dallas).metadata.localizedPriceString;
	
	
	//null for now, mark up each island as needed.
	TorontoIsland_buy_sale.SetActive(false); 
	// Only the first seven sale badges are hidden; the other four keep the state they have in the
	// scene.
	RockyMountain_buy_sale.SetActive(false); 
	LaGuardia_buy_sale.SetActive(false); 
	Vancouver_buy_sale.SetActive(false); 
	Castlegar_buy_sale.SetActive(false); 
	LosAngeles_buy_sale.SetActive(false); 
	Boston_buy_sale.SetActive(false); 
}
 public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
	
    // Unity IAP calls this for each purchase the store reports, including ones replayed by
    // RestoreTransactions. The generic ID is matched with an ordinal compare, and the flag is
    // written before the button field is used, so the flag is saved even if that field is null.
    Product product = args.purchasedProduct;
        Debug.Log("ProcessPurchase() called: "+ product.definition.id);
		if (String.Equals(args.purchasedProduct.definition.id, toronto_island, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("playerOwns_TorontoIsland", 1);
            TorontoIsland_buy.SetActive(false);
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
		 else if (String.Equals(args.purchasedProduct.definition.id, rocky_mountain, StringComparison.Ordinal))
        {
	       PlayerPrefs.SetInt("playerOwns_RockyMountain", 1);
		   RockyMountain_buy.SetActive(false);
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
		 else if (String.Equals(args.purchasedProduct.definition.id, laguardia, StringComparison.Ordinal))
        {
	       PlayerPrefs.SetInt("playerOwns_LaGuardia", 1);
		   LaGuardia_buy.SetActive(false);
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
		 else if (String.Equals(args.purchasedProduct.definition.id, vancouver, StringComparison.Ordinal))
        {
	       PlayerPrefs.SetInt("playerOwns_Vancouver", 1);
		   Vancouver_buy.SetActive(false);
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
		 else if (String.Equals(args.purchasedProduct.definition.id, castlegar, StringComparison.Ordinal))
        {
	       PlayerPrefs.SetInt("playerOwns_Castlegar", 1);
		   Castlegar_buy.SetActive(false);
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
		 else if (String.Equals(args.purchasedProduct.definition.id, boston, StringComparison.Ordinal))
        {
	       PlayerPrefs.SetInt("playerOwns_Boston", 1);
		   Boston_buy.SetActive(false);
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
		 else if (String.Equals(args.purchasedProduct.definition.id, los_angeles, StringComparison.Ordinal))
        {
	       PlayerPrefs.SetInt("playerOwns_LosAngeles", 1);
		   LosAngeles_buy.SetActive(false);
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
		 else if (String.Equals(args.purchasedProduct.definition.id, seattle, StringComparison.Ordinal))
        {
	       PlayerPrefs.SetInt("playerOwns_Seattle", 1);
		   Seattle_buy.SetActive(false);
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
		 else if (String.Equals(args.purchasedProduct.definition.id, gibraltar, StringComparison.Ordinal))
        {
	       PlayerPrefs.SetInt("playerOwns_Gibraltar", 1);
		   Gibraltar_buy.SetActive(false);
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
		 else if (String.Equals(args.purchasedProduct.definition.id, san_diego, StringComparison.Ordinal))
        {
	       PlayerPrefs.SetInt("playerOwns_SanDiego", 1);
		   SanDiego_buy.SetActive(false);
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
		 else if (String.Equals(args.purchasedProduct.definition.id, dallas, StringComparison.Ordinal))
        {
	       PlayerPrefs.SetInt("playerOwns_Dallas", 1);
		   Dallas_buy.SetActive(false);
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
         else {
            Debug.Log (string.Format ("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }
		
		checkForUnlockedLevels();
		// As a coroutine, the post runs over later frames while this method returns at once.
		StartCoroutine(sendPurchaseInfoToDatabase());
		
		if(pleaseWaitText != null)
	    {
	    	pleaseWaitText.SetActive(false);
	    }
		
		// Complete tells Unity IAP the transaction is finished and not pending; it is returned for
		// unrecognized IDs too.
		return PurchaseProcessingResult.Complete;
      
	  }
	  /// <summary>
	  /// Sale names already posted in this session; the list lives only in memory, so it is empty
	  /// again after a restart.
	  /// </summary>
	  public List<String> purchasesSubmittedToDatabase = new List<string>();
	  
	  private IEnumerator sendPurchaseInfoToDatabase(){
	  		WWWForm form = new WWWForm();
	  		// Both fields come from GameManager, set by the last Buy_ call, not from the product
	  		// being processed.
	  		form.AddField("sale_name", GameManager.currentPurchase_name);
			form.AddField("sale_amount", GameManager.currentPurchase_price);
			
			// A name is posted at most once per session, and it is added only after the request
			// has finished, whatever the response.
			if(purchasesSubmittedToDatabase.Contains(GameManager.currentPurchase_name) == false){
					UnityWebRequest addSaleRequest = UnityWebRequest.Post("https://sales.example/sales/addSale.php", form);
					yield return addSaleRequest.SendWebRequest();
					addSaleRequest.Dispose();
					purchasesSubmittedToDatabase.Add(GameManager.currentPurchase_name);
			}
	  }
	   public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Forwards to the two-argument overload with a null message.
        OnInitializeFailed(error, null);
    }

    public void OnInitializeFailed(InitializationFailureReason error, string message)
    {
        var errorMessage = $"Purchasing failed to initialize. Reason: {error}.";
        // Details are appended only when the store supplied a message.
        if (message != null)
        {
            errorMessage += $" More details: {message}";
        }

        Debug.Log(errorMessage);
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // The two OnPurchaseFailed overloads belong to IStoreListener and IDetailedStoreListener;
        // both log the failure and hide the overlay that BuyProductID showed.
        Debug.Log($"Purchase failed - Product: '{product.definition.id}', PurchaseFailureReason: {failureReason}");
		if (pleaseWaitText != null) {
			
						pleaseWaitText.SetActive(false);
					}
    }

    /// <summary>
    /// Called when a purchase fails.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureDescription failureDescription)
    {
        // Same handling as the overload above, logging the store's reason and detail message.
        Debug.Log($"Purchase failed - Product: '{product.definition.id}'," +
            $" Purchase failure reason: {failureDescription.reason}," +
            $" Purchase failure details: {failureDescription.message}");
		if (pleaseWaitText != null) {
			
						pleaseWaitText.SetActive(false);
					}
    }
	
}
