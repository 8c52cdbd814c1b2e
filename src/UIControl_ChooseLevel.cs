/*
 * Runs the airport selection screen. It decides which airports the player may open, shows buy
 * buttons, prices and a random promotion for airports not yet owned, and loads the next scene
 * behind a progress bar. Ownership is stored in PlayerPrefs as one "playerOwns_" key per airport,
 * set to 1 when owned. Start reads these keys; code entry, the help-popup unlock methods and the
 * MAS key-pair check write them; each selectLevel method checks them before loading. Flags on
 * GameManager can skip pricing and ads or open every level, and a Purchaser object found by name
 * gets listeners added in Start and removed before each scene load.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class UIControl_ChooseLevel : MonoBehaviour {

	public GameObject LoadingScene;
	/// <summary>
	/// Progress image. Every scene-loading coroutine resets its fillAmount to 0 and then copies the
	/// async load progress into it once per frame.
	/// </summary>
	public Image LoadingBar;

	/// <summary>
	/// Promotion panel. attemptToLoadAd shows it by moving it to the origin, and noThanksToAd hides
	/// it by moving it to y -2415; it is never deactivated.
	/// </summary>
	public GameObject Advertisement;
	/// <summary>
	/// Promotion images, one per airport. Only the image of the randomly chosen airport is moved to
	/// the origin; the others keep whatever position the scene gives them.
	/// </summary>
	public GameObject Airport_Boston_Image;
	public GameObject Airport_Castlegar_Image;
	public GameObject Airport_LaGuardia_Image;
	public GameObject Airport_LosAngeles_Image;
	public GameObject Airport_RockyMountain_Image;
	public GameObject Airport_TorontoIsland_Image;
	public GameObject Airport_Vancouver_Image;
	/// <summary>
	/// Title and description texts that attemptToLoadAd fills for the chosen airport. An owned pick
	/// ("Purchased") leaves them as they were.
	/// </summary>
	public TextMeshProUGUI AirportName;
	public TextMeshProUGUI AirportDescription;
	public GameObject Airport_Seattle_Image;
	public GameObject Airport_Gibraltar_Image;
	public GameObject Airport_SanDiego_Image;
	public GameObject Airport_Dallas_Image;
	/// <summary>
	/// Each attemptToLoadAd call appends exactly eleven entries in a fixed airport order: the
	/// airport's name if it is not owned, otherwise "Purchased". The list is not cleared here, so a
	/// second call appends eleven more.
	/// </summary>
	public List<string> unpurchasedAirports = new List<string>();
	/// <summary>
	/// One random entry of unpurchasedAirports. makePurchaseThroughAdvertisement reads it again, so
	/// it only names an airport after attemptToLoadAd has run past its early return; the empty
	/// default matches no branch there.
	/// </summary>
	public string chosenAdvertisement = "";

	//handles the 'buy' buttons for each airport
	public GameObject TorontoIsland_buy, RockyMountain_buy, LaGuardia_buy, Vancouver_buy, Castlegar_buy, LosAngeles_buy, Boston_buy, Seattle_buy, Gibraltar_buy, SanDiego_buy, Dallas_buy;
	/// <summary>
	/// Code-entry panel. It is shown at the origin and hidden at y -900 rather than being toggled
	/// active.
	/// </summary>
	public GameObject UnlockPanel;
	/// <summary>
	/// Per-airport overlays used only when GameManager.enableMASiap is set. lockMASbyDefault places
	/// them at fixed positions, and checkMASpurchases moves an airport's overlay to y 5700 once its
	/// stored key pair checks out.
	/// </summary>
	public GameObject toronto_island_mas, rocky_mountain_mas, laguardia_mas, vancouver_mas, castlegar_mas, los_angeles_mas, boston_mas, seattle_mas, gibraltar_mas, sandiego_mas, dallas_mas;
  
    /// <summary>
    /// Start restricts this field to integer input, and submitButton matches its text exactly
    /// against the unlock codes.
    /// </summary>
    public UnityEngine.UI.InputField inputField;
    /// <summary>
    /// submitButton replaces this text with a message after an unmatched code; the message shows
    /// because the field is emptied at the same time.
    /// </summary>
    public UnityEngine.UI.Text placeholderText;
    
    //IAP codes
    public Text TorontoIsland_buy_text, RockyMountain_buy_text, LaGuardia_buy_text, Vancouver_buy_text, Castlegar_buy_text, LosAngeles_buy_text, Boston_buy_text, Seattle_buy_text, Gibraltar_buy_text, SanDiego_buy_text, Dallas_buy_text;
    /// <summary>
    /// Sale badges on the buy buttons. setIAPPricing hides all of them whenever it gets past its
    /// early return.
    /// </summary>
    public GameObject TorontoIsland_buy_sale, RockyMountain_buy_sale, LaGuardia_buy_sale, Vancouver_buy_sale, Castlegar_buy_sale, LosAngeles_buy_sale, Boston_buy_sale, Seattle_buy_sale, Gibraltar_buy_sale, SanDiego_buy_sale, Dallas_buy_sale;
    /// <summary>
    /// This object's own RectTransform, cached in Start. Every popup method searches below it by
    /// child path, so those methods need Start to have run first. A missing child makes Find return
    /// null, and the following GetComponent call then throws.
    /// </summary>
    private RectTransform panelRectTransform;

    /// <summary>
    /// Lowercase airport key set by the *_selected handlers and read by unlockTheAirport. If it is
    /// null or holds an unknown value, no case matches and nothing is unlocked.
    /// </summary>
    public string selectedAirport;

     /// <summary>
     /// Returns at once when every level is unlocked or the full mobile build flag is set.
     /// Otherwise it writes the same fixed price label on all eleven buy buttons and hides every
     /// sale badge. All of these text and badge fields must be assigned, or the first unassigned
     /// one throws.
     /// </summary>
     public void setIAPPricing() {
        if (GameManager.allLevelsUnlocked || GameManager.fullMobileVersion) {
            return;
        }
        TorontoIsland_buy_text.text = "USD$3.99";
        RockyMountain_buy_text.text = "USD$3.99";
        LaGuardia_buy_text.text = "USD$3.99";
        Vancouver_buy_text.text = "USD$3.99";
        Castlegar_buy_text.text = "USD$3.99";
        LosAngeles_buy_text.text = "USD$3.99";
        Boston_buy_text.text = "USD$3.99";
        Seattle_buy_text.text = "USD$3.99";
        Gibraltar_buy_text.text = "USD$3.99";
        SanDiego_buy_text.text ="USD$3.99";
        Dallas_buy_text.text = "USD$3.99";

        TorontoIsland_buy_sale.SetActive(false);
        RockyMountain_buy_sale.SetActive(false);
        LaGuardia_buy_sale.SetActive(false);
        Vancouver_buy_sale.SetActive(false);
        Castlegar_buy_sale.SetActive(false);
        LosAngeles_buy_sale.SetActive(false);
        Boston_buy_sale.SetActive(false);
        Seattle_buy_sale.SetActive(false);
        Gibraltar_buy_sale.SetActive(false);
        SanDiego_buy_sale.SetActive(false);
        Dallas_buy_sale.SetActive(false);
     }

    // Use this for initialization
    void Start () {

        // Switching the content type on an existing field needs the label refreshed so the new
        // restriction applies to what is shown right away.
        inputField.contentType = InputField.ContentType.IntegerNumber;
        inputField.ForceLabelUpdate();


        // The Purchaser is looked up by object name for each call. Its scene references are set
        // before listeners are added, and listeners before unlocked levels are checked. If no
        // object named "Purchaser" exists, Find returns null and these calls throw.
        GameObject.Find("Purchaser").GetComponent<Purchaser>().setSceneObjects();
        GameObject.Find("Purchaser").GetComponent<Purchaser>().addListeners();
        GameObject.Find("Purchaser").GetComponent<Purchaser>().checkForUnlockedLevels();


        // Must be cached here, before any popup button can be pressed, because every popup method
        // depends on it.
        panelRectTransform = GetComponent<RectTransform>();
        // For each airport whose key reads exactly 1 (a missing key reads 0), the buy button is
        // hidden. The null checks let a scene leave some buy buttons unassigned. These reads
        // happen before configMASiap, which can rewrite the same keys.
        if (PlayerPrefs.GetInt("playerOwns_TorontoIsland") == 1) {
            if (TorontoIsland_buy != null) {
                TorontoIsland_buy.SetActive(false);
            }
        }
        if (PlayerPrefs.GetInt("playerOwns_Castlegar") == 1) {
            if (Castlegar_buy != null) {
                Castlegar_buy.SetActive(false);
                }
        }

        if (PlayerPrefs.GetInt("playerOwns_Boston") == 1) {
            if (Boston_buy != null) {
                Boston_buy.SetActive(false);
            }
        }

        if (PlayerPrefs.GetInt("playerOwns_RockyMountain") == 1) {
            if (RockyMountain_buy != null) {
                RockyMountain_buy.SetActive(false);
            }
        }

        if (PlayerPrefs.GetInt("playerOwns_LaGuardia") == 1) {
            if (LaGuardia_buy != null) {
                LaGuardia_buy.SetActive(false);
            }
        }

        if (PlayerPrefs.GetInt("playerOwns_Vancouver") == 1) {
            if (Vancouver_buy != null) {
                Vancouver_buy.SetActive(false);
            }
        }

        if (PlayerPrefs.GetInt("playerOwns_LosAngeles") == 1) {
            if (LosAngeles_buy != null) {
                LosAngeles_buy.SetActive(false);
            }
        }
        if (PlayerPrefs.GetInt("playerOwns_Seattle") == 1) {
            if (Seattle_buy != null) {
                Seattle_buy.SetActive(false);
            }
        }
        if (PlayerPrefs.GetInt("playerOwns_Gibraltar") == 1) {
            if (Gibraltar_buy != null) {
                Gibraltar_buy.SetActive(false);
            }
        }
        if (PlayerPrefs.GetInt("playerOwns_SanDiego") == 1) {
            if (SanDiego_buy != null) {
                SanDiego_buy.SetActive(false);
            }
        }
        if (PlayerPrefs.GetInt("playerOwns_Dallas") == 1) {
            if (Dallas_buy != null) {
                Dallas_buy.SetActive(false);
            }
        }
        // configMASiap runs first, so any reset and re-marking of ownership keys is done before
        // pricing is set and before attemptToLoadAd reads the keys again to pick a promotion.
        configMASiap();
        setIAPPricing();

        attemptToLoadAd();
	}
      
    /// <summary>
    /// Builds an eleven-slot pick list and chooses one slot at random. Example: with Boston and
    /// Dallas owned, two of the eleven slots hold "Purchased", so Random.Range(0, 11) lands on a
    /// no-promotion slot with chance 2/11. With every airport owned, the pick is always "Purchased"
    /// and no panel moves. It returns before doing anything when everything is unlocked or the full
    /// mobile build flag is set.
    /// </summary>
    public void attemptToLoadAd() {
        if (GameManager.allLevelsUnlocked || GameManager.fullMobileVersion) {
            return;
        }
        // Every airport adds exactly one entry whether owned or not. The list therefore always
        // gains eleven entries, and the fixed indices 0 to 7 in the log line below stay in range.
        if (PlayerPrefs.GetInt("playerOwns_TorontoIsland") != 1) {
            unpurchasedAirports.Add("TorontoIsland");
        } else {
            unpurchasedAirports.Add("Purchased");
        }
        if (PlayerPrefs.GetInt("playerOwns_RockyMountain") != 1) {
            unpurchasedAirports.Add("RockyMountain");
        } else {
            unpurchasedAirports.Add("Purchased");
        }
        if (PlayerPrefs.GetInt("playerOwns_LaGuardia") != 1) {
            unpurchasedAirports.Add("LaGuardia");
        } else {
            unpurchasedAirports.Add("Purchased");
        }
        if (PlayerPrefs.GetInt("playerOwns_Vancouver") != 1) {
            unpurchasedAirports.Add("Vancouver");
        } else {
            unpurchasedAirports.Add("Purchased");
        }
        if (PlayerPrefs.GetInt("playerOwns_Castlegar") != 1) {
            unpurchasedAirports.Add("Castlegar");
        } else {
            unpurchasedAirports.Add("Purchased");
        }
        if (PlayerPrefs.GetInt("playerOwns_LosAngeles") != 1) {
            unpurchasedAirports.Add("LosAngeles");
        } else {
            unpurchasedAirports.Add("Purchased");
        }
        if (PlayerPrefs.GetInt("playerOwns_Boston") != 1) {
            unpurchasedAirports.Add("Boston");
        } else {
            unpurchasedAirports.Add("Purchased");
        }
        if (PlayerPrefs.GetInt("playerOwns_Seattle") != 1) {
            unpurchasedAirports.Add("Seattle");
        } else {
            unpurchasedAirports.Add("Purchased");
        }
        if (PlayerPrefs.GetInt("playerOwns_Gibraltar") != 1) {
            unpurchasedAirports.Add("Gibraltar");
        } else {
            unpurchasedAirports.Add("Purchased");
        }
        if (PlayerPrefs.GetInt("playerOwns_SanDiego") != 1) {
            unpurchasedAirports.Add("SanDiego");
        } else {
            unpurchasedAirports.Add("Purchased");
        }
        if (PlayerPrefs.GetInt("playerOwns_Dallas") != 1) {
            unpurchasedAirports.Add("Dallas");
        } else {
            unpurchasedAirports.Add("Purchased");
        }
        // Logs only the first eight slots of the list.
        Debug.Log(unpurchasedAirports[0] + " " + unpurchasedAirports[1] + " " + unpurchasedAirports[2] + " " + unpurchasedAirports[3] + " " + unpurchasedAirports[4] + " " + unpurchasedAirports[5] + " " + unpurchasedAirports[6] + " " + unpurchasedAirports[7]);
        // With int arguments Random.Range excludes its upper bound, so the index runs from 0 to
        // Count-1 and each slot has the same chance.
        chosenAdvertisement = unpurchasedAirports[UnityEngine.Random.Range(0, unpurchasedAirports.Count)];
        Debug.Log("chosenAdvertisement = " + chosenAdvertisement);
        // show an airport ad here, if still unpurchased
        if (chosenAdvertisement == "TorontoIsland") {
            Airport_TorontoIsland_Image.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
            AirportName.text = "Try Toronto Island!";
            AirportDescription.text = "A small, busy airport\n3 crossing runways\n\n4 gates";
        }
        else if (chosenAdvertisement == "RockyMountain"){
            Airport_RockyMountain_Image.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
            AirportName.text = "Try Rocky Mountain!";
            AirportDescription.text = "Our favourite airport!\n3 runways\n4 gates";
        }
        else if (chosenAdvertisement == "LaGuardia"){
            Airport_LaGuardia_Image.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
            AirportName.text = "Try La Guardia!";
            AirportDescription.text = "For advanced players\n2 crossing runways\n8 gates";
        }
        else if (chosenAdvertisement == "Vancouver"){
            Airport_Vancouver_Image.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
            AirportName.text = "Vancouver Harbour";
            AirportDescription.text = "It's a water-drome!\nGood for beginners\n2 runways\n";
        }
        else if (chosenAdvertisement == "Castlegar"){
            Airport_Castlegar_Image.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
            AirportName.text = "Castlegar fire!";
            AirportDescription.text = "A firefighting operation\nA passenger terminal\nOne runway\n8 gates";

        }
        else if (chosenAdvertisement == "LosAngeles"){
            Airport_LosAngeles_Image.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
            AirportName.text = "Try Los Angeles!";
            AirportDescription.text = "our most popular airport\n4 parallel runways\n12 gates";

        }

        // new boston, seattle, gibraltar, san diego, dallas
        else if (chosenAdvertisement == "Boston"){
            Airport_Boston_Image.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
            AirportName.text = "Try Boston!";
            AirportDescription.text = "A complex airport\nmany conflict points\n5 crossing runways\n8 gates";

        }
        else if (chosenAdvertisement == "Seattle"){
            Airport_Seattle_Image.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
            AirportName.text = "Try Seattle!";
            AirportDescription.text = "Heavy traffic\n3 parallel runways\n12 gates";

        }
        else if (chosenAdvertisement == "Gibraltar"){
            Airport_Gibraltar_Image.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
            AirportName.text = "Try Gibraltar!";
            AirportDescription.text = "Single runway\nvehicle crossing!\na deadly backtrack";

        }
        else if (chosenAdvertisement == "SanDiego"){
            Airport_SanDiego_Image.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
            AirportName.text = "Try San Diego!";
            AirportDescription.text = "A single runway\nheavy traffic\n12 gates";

        }
        else if (chosenAdvertisement == "Dallas"){
            Airport_Dallas_Image.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
            AirportName.text = "Try Dallas!";
            AirportDescription.text = "A complex airport\nmany conflict points\n5 crossing runways\n12 gates";

        }

        Debug.Log("AirportName.text: " + AirportName.text);
        Debug.Log(AirportDescription.text);

        // The panel is moved into view only on mobile builds, only while firstPlay is false, and
        // only when the pick is an airport rather than "Purchased".
        if (GameManager.forMobile) {
            if (GameManager.firstPlay == false) {
                if (chosenAdvertisement != "Purchased") {
                    Advertisement.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
                }
            }
        }
        // Cleared after the check above, so a call made while firstPlay is true shows no panel but
        // a later call can. The early return at the top leaves the flag untouched.
        GameManager.firstPlay = false;
    }

    /// <summary>
    /// Sends the stored pick to the matching Purchaser buy method and then hides the promotion
    /// panel whatever the purchase result. If the pick is "Purchased" or empty, no buy method runs
    /// and the panel is only hidden.
    /// </summary>
    public void makePurchaseThroughAdvertisement() {
        if (chosenAdvertisement == "TorontoIsland") {
            GameObject.Find("Purchaser").GetComponent<Purchaser>().Buy_toronto_island();
        }
        else if (chosenAdvertisement == "RockyMountain"){
            GameObject.Find("Purchaser").GetComponent<Purchaser>().Buy_rocky_mountain();
        }
        else if (chosenAdvertisement == "LaGuardia"){
            GameObject.Find("Purchaser").GetComponent<Purchaser>().Buy_laguardia();
        }
        else if (chosenAdvertisement == "Vancouver"){
            GameObject.Find("Purchaser").GetComponent<Purchaser>().Buy_vancouver(); 
        }
        else if (chosenAdvertisement == "Castlegar"){
            GameObject.Find("Purchaser").GetComponent<Purchaser>().Buy_castlegar();
        }
        else if (chosenAdvertisement == "LosAngeles"){
            GameObject.Find("Purchaser").GetComponent<Purchaser>().Buy_los_angeles();
        }

        else if (chosenAdvertisement == "Boston"){
            GameObject.Find("Purchaser").GetComponent<Purchaser>().Buy_boston();
        }
        else if (chosenAdvertisement == "Seattle"){
            GameObject.Find("Purchaser").GetComponent<Purchaser>().Buy_seattle();
        }
        else if (chosenAdvertisement == "Gibraltar"){
            GameObject.Find("Purchaser").GetComponent<Purchaser>().Buy_gibraltar();
        }
        else if (chosenAdvertisement == "SanDiego"){
            GameObject.Find("Purchaser").GetComponent<Purchaser>().Buy_san_diego();
        }
        else if (chosenAdvertisement == "Dallas"){
            GameObject.Find("Purchaser").GetComponent<Purchaser>().Buy_dallas();
        }
        noThanksToAd();
    }

    public void noThanksToAd() {
        // Off-screen hidden position for the promotion panel; attemptToLoadAd shows it again by
        // moving it back to the origin.
        Advertisement.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -2415);
    }

    /// <summary>
    /// Runs only when GameManager.enableMASiap is set. lockMASbyDefault must come before
    /// checkMASpurchases: it writes 0 to every ownership key, and the check then sets 1 only for
    /// airports whose key pair matches. In the other order, the reset would wipe the verified
    /// result.
    /// </summary>
    private void configMASiap() {
        if (GameManager.enableMASiap) {
            testMAP();
            lockMASbyDefault();
            checkMASpurchases();
        }
    }
    private void testMAP() {
    }
    /// <summary>
    /// Puts each overlay at its fixed anchored position and writes 0 into all eleven ownership
    /// keys. On this path an airport counts as owned only if checkMASpurchases, or a later unlock
    /// in this session, sets its key again.
    /// </summary>
    private void lockMASbyDefault() {
        toronto_island_mas.GetComponent<RectTransform>().anchoredPosition = new Vector2(-2129f, 940);
        rocky_mountain_mas.GetComponent<RectTransform>().anchoredPosition = new Vector2(-3200f, 0);
        laguardia_mas.GetComponent<RectTransform>().anchoredPosition = new Vector2(-2129, 0);
        vancouver_mas.GetComponent<RectTransform>().anchoredPosition = new Vector2(-1066, 0);
        castlegar_mas.GetComponent<RectTransform>().anchoredPosition = new Vector2(-1066, 940);
        los_angeles_mas.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
        boston_mas.GetComponent<RectTransform>().anchoredPosition = new Vector2(1, 940);
        seattle_mas.GetComponent<RectTransform>().anchoredPosition = new Vector2(1, 940);
        gibraltar_mas.GetComponent<RectTransform>().anchoredPosition = new Vector2(1, 940);
        sandiego_mas.GetComponent<RectTransform>().anchoredPosition = new Vector2(1, 940);
        dallas_mas.GetComponent<RectTransform>().anchoredPosition = new Vector2(1, 940);
        PlayerPrefs.SetInt("playerOwns_TorontoIsland", 0);
        PlayerPrefs.SetInt("playerOwns_RockyMountain", 0);
        PlayerPrefs.SetInt("playerOwns_LaGuardia", 0);
        PlayerPrefs.SetInt("playerOwns_Vancouver", 0);
        PlayerPrefs.SetInt("playerOwns_Castlegar", 0);
        PlayerPrefs.SetInt("playerOwns_LosAngeles", 0);
        PlayerPrefs.SetInt("playerOwns_Boston", 0);
        PlayerPrefs.SetInt("playerOwns_Seattle", 0);
        PlayerPrefs.SetInt("playerOwns_Gibraltar", 0);
        PlayerPrefs.SetInt("playerOwns_SanDiego", 0);
        PlayerPrefs.SetInt("playerOwns_Dallas", 0);
    }

    /// <summary>
    /// For each airport whose "first" and "second" keys are both stored, subtracts second from
    /// first and compares the difference with a fixed constant for that airport. On a match it
    /// writes ownership 1 and moves the airport's overlay to y 5700. If either key is missing, that
    /// airport is skipped and stays at the 0 that lockMASbyDefault wrote. correctCode is reused by
    /// every block and only holds the latest difference.
    /// </summary>
    private void checkMASpurchases() {
        int correctCode = 0;
        if (PlayerPrefs.HasKey("bfs1_first") && PlayerPrefs.HasKey("bfs1_second")) {
            int first = PlayerPrefs.GetInt("bfs1_first");
            int second = PlayerPrefs.GetInt("bfs1_second");
            // Plain int subtraction. In the default unchecked context an overflow wraps around
            // instead of throwing, and the wrapped difference is compared as usual.
            correctCode = first - second;
            if (correctCode == 68415163) {
                PlayerPrefs.SetInt("playerOwns_TorontoIsland", 1);
                // Moving the overlay to y 5700 takes it away from the fixed position
                // lockMASbyDefault gave it.
                toronto_island_mas.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 5700);
            }
        }
        if (PlayerPrefs.HasKey("bfs2_first") && PlayerPrefs.HasKey("bfs2_second")) {
            int first = PlayerPrefs.GetInt("bfs2_first");
            int second = PlayerPrefs.GetInt("bfs2_second");
            correctCode = first - second;
            if (correctCode == 64130819) {
                PlayerPrefs.SetInt("playerOwns_RockyMountain", 1);
                rocky_mountain_mas.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 5700);
            }
        }
        if ((PlayerPrefs.HasKey("bfs3_first")) && (PlayerPrefs.HasKey("bfs3_second"))) {
            int first = PlayerPrefs.GetInt("bfs3_first");
            int second = PlayerPrefs.GetInt("bfs3_second");
            correctCode = first - second;
            if (correctCode == 96465655) {
                PlayerPrefs.SetInt("playerOwns_LaGuardia", 1);
                laguardia_mas.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 5700);
            }
        }
        if ((PlayerPrefs.HasKey("bfs4_first")) && (PlayerPrefs.HasKey("bfs4_second"))) {
            int first = PlayerPrefs.GetInt("bfs4_first");
            int second = PlayerPrefs.GetInt("bfs4_second");
            correctCode = first - second;
            if (correctCode == 14013190) {
                PlayerPrefs.SetInt("playerOwns_Vancouver", 1);
                vancouver_mas.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 5700);
            }
        }
        if ((PlayerPrefs.HasKey("bfs5_first")) && (PlayerPrefs.HasKey("bfs5_second"))) {
            int first = PlayerPrefs.GetInt("bfs5_first");
            int second = PlayerPrefs.GetInt("bfs5_second");
            correctCode = first - second;
            if (correctCode == 57877554) {
                PlayerPrefs.SetInt("playerOwns_Castlegar", 1);
                castlegar_mas.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 5700);
            }
        }

        if ((PlayerPrefs.HasKey("bfs6_first")) && (PlayerPrefs.HasKey("bfs6_second"))) {
            int first = PlayerPrefs.GetInt("bfs6_first");
            int second = PlayerPrefs.GetInt("bfs6_second");
            correctCode = first - second;
            if (correctCode == 19656922) {
                PlayerPrefs.SetInt("playerOwns_LosAngeles", 1);
                los_angeles_mas.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 5700);
            }
        }
        
        if ((PlayerPrefs.HasKey("bfs7_first")) && (PlayerPrefs.HasKey("bfs7_second"))) {
            int first = PlayerPrefs.GetInt("bfs7_first");
            int second = PlayerPrefs.GetInt("bfs7_second");
            correctCode = first - second;
            if (correctCode == 81860003) {
                PlayerPrefs.SetInt("playerOwns_Boston", 1);
                boston_mas.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 5700);
            }
        }
        if ((PlayerPrefs.HasKey("bfs8_first")) && (PlayerPrefs.HasKey("bfs8_second"))) {
            int first = PlayerPrefs.GetInt("bfs8_first");
            int second = PlayerPrefs.GetInt("bfs8_second");
            correctCode = first - second;
            if (correctCode == 81860003) {
                PlayerPrefs.SetInt("playerOwns_Seattle", 1);
                seattle_mas.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 5700);
            }
        }
        if ((PlayerPrefs.HasKey("bfs9_first")) && (PlayerPrefs.HasKey("bfs9_second"))) {
            int first = PlayerPrefs.GetInt("bfs9_first");
            int second = PlayerPrefs.GetInt("bfs9_second");
            correctCode = first - second;
            if (correctCode == 81860003) {
                PlayerPrefs.SetInt("playerOwns_Gibraltar", 1);
                gibraltar_mas.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 5700);
            }
        }
        if ((PlayerPrefs.HasKey("bfs10_first")) && (PlayerPrefs.HasKey("bfs10_second"))) {
            int first = PlayerPrefs.GetInt("bfs10_first");
            int second = PlayerPrefs.GetInt("bfs10_second");
            correctCode = first - second;
            if (correctCode == 81860003) {
                PlayerPrefs.SetInt("playerOwns_SanDiego", 1);
                sandiego_mas.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 5700);
            }
        }
        if ((PlayerPrefs.HasKey("bfs11_first")) && (PlayerPrefs.HasKey("bfs11_second"))) {
            int first = PlayerPrefs.GetInt("bfs11_first");
            int second = PlayerPrefs.GetInt("bfs11_second");
            correctCode = first - second;
            if (correctCode == 81860003) {
                PlayerPrefs.SetInt("playerOwns_Dallas", 1);
                dallas_mas.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 5700);
            }
        }


    }

    /// <summary>
    /// Hides the child found at "howToBuyPopup" by moving it to y -2832. showMASiapPopup below
    /// brings it back to the origin.
    /// </summary>
    public void hideMASiapPopup() {
        panelRectTransform.Find("howToBuyPopup").GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -2832);
    }

    public void showMASiapPopup() {
        panelRectTransform.Find("howToBuyPopup").GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
    }

    /// <summary>
    /// Application.Quit closes a built player; when run inside the Unity editor it does nothing.
    /// </summary>
    public void quitGame() {
        Application.Quit();
    }

    // Update is called once per frame
    void Update () {
		// Return is caught on key-down and keypad Enter on key-up, and either calls submitButton
		// once. This check runs every frame, whether or not the unlock panel is on screen.
		if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyUp(KeyCode.KeypadEnter)) {
            submitButton();
		}
	}
	
	/// <summary>
	/// Moves the panel into view and clears any text left from an earlier attempt. It then selects
	/// and activates the field so typing goes straight into it.
	/// </summary>
	public void showUnlockPanel() {
		UnlockPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
        inputField.text = "";
        inputField.Select();
        inputField.ActivateInputField();
    }
	
	public void hideUnlockPanel() {
		// Off-screen position that counts as hidden for the unlock panel; submitButton calls this
		// after any matching code.
		UnlockPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -900);
	}

    public void showHelpWithUnlockPopup() {
        // The help popups live under "GetUnlockCode" below this object. Each is shown at the
        // origin and hidden at y -900.
        panelRectTransform.Find("GetUnlockCode/HelpWithUnlock").GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
    }

    public void hideHelpWithUnlockPopup() {
        panelRectTransform.Find("GetUnlockCode/HelpWithUnlock").GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -900);
    }


    public void showWhichAirportDidYouBuyPopup() {
        // Opens the first popup of the help flow. Each *_selected handler below stores its airport
        // key and moves the flow on to the timed popups.
        panelRectTransform.Find("GetUnlockCode/WhichAirportDidYouBuy").GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
    }

    /// <summary>
    /// Stores the lowercase key that unlockTheAirport switches on, then hides this popup, which
    /// also starts the wait popup. The other *_selected handlers follow the same pattern for their
    /// own airports.
    /// </summary>
    public void torontoisland_selected() {
        selectedAirport = "torontoisland";
        hideWhichAirportDidYouBuyPopup();
    }
    public void rockymountain_selected() {
        selectedAirport = "rockymountain";
        hideWhichAirportDidYouBuyPopup();
    }
    public void laguardia_selected() {
        selectedAirport = "laguardia";
        hideWhichAirportDidYouBuyPopup();
    }
    public void vancouver_selected() {
        selectedAirport = "vancouver";
        hideWhichAirportDidYouBuyPopup();
    }
    public void castlegar_selected() {
        selectedAirport = "castlegar";
        hideWhichAirportDidYouBuyPopup();
    }
    public void boston_selected() {
        selectedAirport = "boston";
        hideWhichAirportDidYouBuyPopup();
    }
    public void losangeles_selected() {
        selectedAirport = "losangeles";
        hideWhichAirportDidYouBuyPopup();
    }
    public void seattle_selected() {
        selectedAirport = "seattle";
        hideWhichAirportDidYouBuyPopup();
    }
    public void gibraltar_selected() {
        selectedAirport = "gibraltar";
        hideWhichAirportDidYouBuyPopup();
    }
    public void sandiego_selected() {
        selectedAirport = "sandiego";
        hideWhichAirportDidYouBuyPopup();
    }
    public void dallas_selected() {
        selectedAirport = "dallas";
        hideWhichAirportDidYouBuyPopup();
    }

    /// <summary>
    /// Calls the unlock method for selectedAirport. Keys must match the lowercase forms the
    /// *_selected handlers write: a value such as "TorontoIsland" matches no case, and nothing
    /// happens.
    /// </summary>
    public void unlockTheAirport() {
        switch (selectedAirport) {
            case "torontoisland": {                
                unlock_torontoisland();
                break;
            }
            case "rockymountain": {
                unlock_rockymountain();
                break;
            }
            case "laguardia": {
                unlock_laguardia();
                break;
            }
            case "vancouver": {
                unlock_vancouver();
                break;
            }
            case "castlegar": {
                unlock_castlegar();
                break;
            }
            case "boston": {
                unlock_boston();
                break;
            }
            case "losangeles": {
                unlock_losangeles();
                break;
            }
            case "seattle": {
                unlock_seattle();
                break;
            }
            case "gibraltar": {
                unlock_gibraltar();
                break;
            }
            case "sandiego": {
                unlock_sandiego();
                break;
            }
            case "dallas": {
                unlock_dallas();
                break;
            }
        }
    }

    /// <summary>
    /// Writes ownership 1 for this airport and hides its buy button if one is assigned. It loads no
    /// scene and does not rebuild the promotion pick. The unlock methods below do the same for
    /// their own airports.
    /// </summary>
    public void unlock_torontoisland() {
        PlayerPrefs.SetInt("playerOwns_TorontoIsland", 1);
        if (TorontoIsland_buy != null) {
            TorontoIsland_buy.SetActive(false);
        }
    }
    
    public void unlock_rockymountain() {
        PlayerPrefs.SetInt("playerOwns_RockyMountain", 1);
        if (RockyMountain_buy != null) {
            RockyMountain_buy.SetActive(false);
        }
    }

    public void unlock_laguardia() {
        PlayerPrefs.SetInt("playerOwns_LaGuardia", 1);
        if (LaGuardia_buy != null) {
            LaGuardia_buy.SetActive(false);
        }
    }

    public void unlock_vancouver() {
        PlayerPrefs.SetInt("playerOwns_Vancouver", 1);
        if (Vancouver_buy != null) {
            Vancouver_buy.SetActive(false);
        }
    }

    public void unlock_castlegar() {
        PlayerPrefs.SetInt("playerOwns_Castlegar", 1);
        if (Castlegar_buy != null) {
            Castlegar_buy.SetActive(false);
        }
    }
    
    public void unlock_boston() {
        PlayerPrefs.SetInt("playerOwns_Boston", 1);
        if (Boston_buy != null) {
            Boston_buy.SetActive(false);
        }
    }

    public void unlock_losangeles() {
        PlayerPrefs.SetInt("playerOwns_LosAngeles", 1);
        if (LosAngeles_buy != null) {
            LosAngeles_buy.SetActive(false);
        }
    }

    public void unlock_seattle() {
        PlayerPrefs.SetInt("playerOwns_Seattle", 1);
        if (Seattle_buy != null) {
            Seattle_buy.SetActive(false);
        }
    }

    public void unlock_gibraltar() {
        PlayerPrefs.SetInt("playerOwns_Gibraltar", 1);
        if (Gibraltar_buy != null) {
            Gibraltar_buy.SetActive(false);
        }
    }

    public void unlock_sandiego() {
        PlayerPrefs.SetInt("playerOwns_SanDiego", 1);
        if (SanDiego_buy != null) {
            SanDiego_buy.SetActive(false);
        }
    }

    public void unlock_dallas() {
        PlayerPrefs.SetInt("playerOwns_Dallas", 1);
        if (Dallas_buy != null) {
            Dallas_buy.SetActive(false);
        }
    }
    /// <summary>
    /// Only moves the popup away. hideWhichAirportDidYouBuyPopup below does the same but also
    /// starts the wait-and-confirm sequence.
    /// </summary>
    public void cancelWhichAirportDidYouBuyPopup() {
        panelRectTransform.Find("GetUnlockCode/WhichAirportDidYouBuy").GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -900);
    }
    public void hideWhichAirportDidYouBuyPopup() {
        panelRectTransform.Find("GetUnlockCode/WhichAirportDidYouBuy").GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -900);
        showWaitWhileWeCheckPopup();
    }

    /// <summary>
    /// Shows the wait popup and schedules its hide after 8 seconds. Invoke finds the method by
    /// name, so renaming hideWaitWhileWeCheckPopup without updating this string would silently stop
    /// the sequence.
    /// </summary>
    public void showWaitWhileWeCheckPopup() {
        panelRectTransform.Find("GetUnlockCode/WaitWhileWeCheck").GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
        Invoke("hideWaitWhileWeCheckPopup", 8f);
    }
    public void hideWaitWhileWeCheckPopup() {
        panelRectTransform.Find("GetUnlockCode/WaitWhileWeCheck").GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -900);
        // Chains into the confirmation popup, so one selection always leads to the wait popup for
        // 8 seconds and then the confirmation for 5.
        showWeHaveUnlockedPopup();
    }

    public void showWeHaveUnlockedPopup() {
        panelRectTransform.Find("GetUnlockCode/WeHaveUnlocked").GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
        // The confirmation popup hides itself 5 seconds later, again through Invoke by method
        // name.
        Invoke("hideWeHaveUnlockedPopup", 5f);
    }
    public void hideWeHaveUnlockedPopup() {
        panelRectTransform.Find("GetUnlockCode/WeHaveUnlocked").GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -900);
    }

    /// <summary>
    /// Matches the typed text exactly against a fixed set of codes, so spaces or leading zeros make
    /// a code fail. One code unlocks eight airports at once, and each remaining code unlocks one
    /// airport. Each match writes the ownership keys, hides the buy buttons that are assigned and
    /// closes the panel. No case here touches Gibraltar, San Diego or Dallas.
    /// </summary>
    public void submitButton() {
        switch (inputField.text.ToString()) {
            // Marks Toronto Island, Castlegar, Boston, Rocky Mountain, LaGuardia, Vancouver, Los
            // Angeles and Seattle as owned in one step.
            case "1947":
            {
                PlayerPrefs.SetInt("playerOwns_TorontoIsland", 1);
                if (TorontoIsland_buy != null) {
                    TorontoIsland_buy.SetActive(false);
                }
                PlayerPrefs.SetInt("playerOwns_Castlegar", 1);
                if (Castlegar_buy != null) {
                    Castlegar_buy.SetActive(false);
                }
                PlayerPrefs.SetInt("playerOwns_Boston", 1);
                if (Boston_buy != null) {
                    Boston_buy.SetActive(false);
                }
                PlayerPrefs.SetInt("playerOwns_RockyMountain", 1);
                if (RockyMountain_buy != null) {
                    RockyMountain_buy.SetActive(false);
                }
                PlayerPrefs.SetInt("playerOwns_LaGuardia", 1);
                if (LaGuardia_buy != null) {
                    LaGuardia_buy.SetActive(false);
                }
                PlayerPrefs.SetInt("playerOwns_Vancouver", 1);
                if (Vancouver_buy != null) {
                    Vancouver_buy.SetActive(false);
                }
                PlayerPrefs.SetInt("playerOwns_LosAngeles", 1);
                if (LosAngeles_buy != null) {
                    LosAngeles_buy.SetActive(false);
                }
                PlayerPrefs.SetInt("playerOwns_Seattle", 1);
                if (Seattle_buy != null) {
                    Seattle_buy.SetActive(false);
                }
                hideUnlockPanel();
                break;
            } 
            case "3826":
            {
                PlayerPrefs.SetInt("playerOwns_TorontoIsland", 1);
                if (TorontoIsland_buy != null) {
                    TorontoIsland_buy.SetActive(false);
                }
                hideUnlockPanel();
                break;
            }
            case "5701":
            {
                PlayerPrefs.SetInt("playerOwns_Castlegar", 1);
                if (Castlegar_buy != null) {
                    Castlegar_buy.SetActive(false);
                }
                hideUnlockPanel();
                break;
            }
            case "8342":
            {
                PlayerPrefs.SetInt("playerOwns_Boston", 1);
                if (Boston_buy != null) {
                    Boston_buy.SetActive(false);
                }
                hideUnlockPanel();
                break;
            }
            case "2195":
            {
                PlayerPrefs.SetInt("playerOwns_RockyMountain", 1);
                if (RockyMountain_buy != null) {
                    RockyMountain_buy.SetActive(false);
                }
                hideUnlockPanel();
                break;
            }
            case "4678":
            {
                PlayerPrefs.SetInt("playerOwns_LaGuardia", 1);
                if (LaGuardia_buy != null) {
                    LaGuardia_buy.SetActive(false);
                }
                hideUnlockPanel();
                break;
            }
            case "9034":
            {
                PlayerPrefs.SetInt("playerOwns_Vancouver", 1);
                if (Vancouver_buy != null) {
                    Vancouver_buy.SetActive(false);
                }
                hideUnlockPanel();
                break;
            }
            case "6510":
            {
                PlayerPrefs.SetInt("playerOwns_LosAngeles", 1);
                if (LosAngeles_buy != null) {
                    LosAngeles_buy.SetActive(false);
                }
                hideUnlockPanel();
                break;
            }
            case "7289":
            {
                PlayerPrefs.SetInt("playerOwns_Seattle", 1);
                if (Seattle_buy != null) {
                    Seattle_buy.SetActive(false);
                }
                hideUnlockPanel();
                break;
            }
            // Empty or unmatched input ends up here. The field is cleared so the placeholder
            // message shows, and it is refocused for another try; the panel stays open.
            default:
            {
                inputField.text = "";
                placeholderText.text = "Please support us :)";
                inputField.Select();
                inputField.ActivateInputField();
                break;
            }
        }
    }

    public void cancelButton() {
		hideUnlockPanel();
	}

	public void selectIntro() {
		// Goes through pleaseWait, which starts the coroutine that loads the intro scene with the
		// progress bar.
		pleaseWait();
	}

	public void pleaseWait() {
        StartCoroutine(IntroCoroutine());
    }
	
     /// <summary>
     /// Starts the load first, then removes the Purchaser listeners right after, before the scene
     /// change completes. After that it copies the load progress into the bar once per frame until
     /// isDone.
     /// </summary>
     IEnumerator IntroCoroutine() {

		AsyncOperation async = SceneManager.LoadSceneAsync("Intro", LoadSceneMode.Single);
        removePurchaserListeners();

		LoadingBar.fillAmount = 0.0f; 
        while (!async.isDone) {
			LoadingBar.fillAmount = async.progress;
			yield return null;
		}
	}
	
	/// <summary>
	/// Writes the airport and both runway button labels into GameManager, then always loads
	/// ChooseTrafficPattern. This level has no ownership check.
	/// </summary>
	public void selectLevel1() {

		GameManager.airport = Airport.KingstonJamaica;
		GameManager.chooseRunwayButtonA = "RUNWAY 12";
		GameManager.chooseRunwayButtonB = "RUNWAY 30";
		StartCoroutine(Level1Coroutine());
	}
	
     /// <summary>
     /// Same load pattern as the intro: start the load, remove the Purchaser listeners, then update
     /// the bar each frame. Every numbered coroutine below loads the same ChooseTrafficPattern
     /// scene.
     /// </summary>
     IEnumerator Level1Coroutine() {
		AsyncOperation async = SceneManager.LoadSceneAsync("ChooseTrafficPattern", LoadSceneMode.Single);
        removePurchaserListeners();
        LoadingBar.fillAmount = 0.0f;
		while (!async.isDone) {
			LoadingBar.fillAmount = async.progress;
			yield return null;
		}
	}
	
	/// <summary>
	/// The GameManager fields are written before the ownership check, so pressing a locked airport
	/// still changes GameManager.airport and the labels without loading anything. The level opens
	/// when its key is exactly 1 or allLevelsUnlocked is set.
	/// </summary>
	public void selectLevel2() {
		GameManager.airport = Airport.TorontoIsland;
		GameManager.chooseRunwayButtonA = "RUNWAYS 24,26,33";
		GameManager.chooseRunwayButtonB = "RUNWAYS 06,08,15";
		if ((PlayerPrefs.GetInt("playerOwns_TorontoIsland") == 1) || (GameManager.allLevelsUnlocked)) {
			StartCoroutine(Level2Coroutine());
		}
	}
	
     IEnumerator Level2Coroutine() {
		AsyncOperation async = SceneManager.LoadSceneAsync("ChooseTrafficPattern", LoadSceneMode.Single);
        removePurchaserListeners();
        LoadingBar.fillAmount = 0.0f;
		while (!async.isDone) {
			LoadingBar.fillAmount = async.progress;
			yield return null;
		}
	}

	/// <summary>
	/// Same gate as selectLevel2: Rocky Mountain loads only when its key is 1 or every level is
	/// unlocked.
	/// </summary>
	public void selectLevel3() {
		GameManager.airport = Airport.RockyMountain;
		GameManager.chooseRunwayButtonA = "RUNWAYS 03, 30L, 30R";
		GameManager.chooseRunwayButtonB = "RUNWAYS 21, 12L, 12R";
		
		if ((PlayerPrefs.GetInt("playerOwns_RockyMountain") == 1) || (GameManager.allLevelsUnlocked)) {
			StartCoroutine(Level3Coroutine());
		}
	}
	
     IEnumerator Level3Coroutine() {
		AsyncOperation async = SceneManager.LoadSceneAsync("ChooseTrafficPattern", LoadSceneMode.Single);
        removePurchaserListeners();
        LoadingBar.fillAmount = 0.0f;        
        while (!async.isDone) {
			LoadingBar.fillAmount = async.progress;
            yield return null;
		}
	}

	/// <summary>
	/// Prints its own name, the stored LaGuardia key and the allLevelsUnlocked flag before applying
	/// the same ownership gate as the other levels.
	/// </summary>
	public void selectLevel4() {
		print ("selectlevel4");
		
		GameManager.airport = Airport.LaGuardia;
		GameManager.chooseRunwayButtonA = "RUNWAYS 04, 13";
		GameManager.chooseRunwayButtonB = "RUNWAYS 22, 31";
		print ("playerOwns = " + PlayerPrefs.GetInt("playerOwns_LaGuardia").ToString());
		print (GameManager.allLevelsUnlocked);
		if ((PlayerPrefs.GetInt("playerOwns_LaGuardia") == 1) || (GameManager.allLevelsUnlocked)) {
			StartCoroutine(Level4Coroutine());
		}
	}
	
     IEnumerator Level4Coroutine() {
		// Logs before starting the load; otherwise it is the same load loop as the others.
		print ("async lga");
		AsyncOperation async = SceneManager.LoadSceneAsync("ChooseTrafficPattern", LoadSceneMode.Single);
        removePurchaserListeners();
        LoadingBar.fillAmount = 0.0f;
		while (!async.isDone) {
			LoadingBar.fillAmount = async.progress;
			yield return null;
		}
	}
	
	/// <summary>
	/// Vancouver uses the same write-then-check order; a locked selection leaves the new airport
	/// and labels on GameManager.
	/// </summary>
	public void selectLevel5() {
		GameManager.airport = Airport.Vancouver;
		GameManager.chooseRunwayButtonA = "RUNWAYS 09, 17";
		GameManager.chooseRunwayButtonB = "RUNWAYS 27, 35";
		
		if ((PlayerPrefs.GetInt("playerOwns_Vancouver") == 1) || (GameManager.allLevelsUnlocked)) {
			StartCoroutine(Level5Coroutine());
		}
	}
	
     IEnumerator Level5Coroutine() {
		AsyncOperation async = SceneManager.LoadSceneAsync("ChooseTrafficPattern", LoadSceneMode.Single);
        removePurchaserListeners();
        LoadingBar.fillAmount = 0.0f;
        while (!async.isDone) {
			LoadingBar.fillAmount = async.progress;
			yield return null;
		}
	}
	
	/// <summary>
	/// Castlegar follows the same gate, on the Castlegar ownership key.
	/// </summary>
	public void selectLevel6() {
		GameManager.airport = Airport.Castlegar;
		GameManager.chooseRunwayButtonA = "RUNWAY 15";
		GameManager.chooseRunwayButtonB = "RUNWAY 33";
		if ((PlayerPrefs.GetInt("playerOwns_Castlegar") == 1) || (GameManager.allLevelsUnlocked)) {
			StartCoroutine(Level6Coroutine());
		}
	}
	
     IEnumerator Level6Coroutine() {
		AsyncOperation async = SceneManager.LoadSceneAsync("ChooseTrafficPattern", LoadSceneMode.Single);
        removePurchaserListeners();
        LoadingBar.fillAmount = 0.0f;	
        while (!async.isDone) {
			LoadingBar.fillAmount = async.progress;
			yield return null;
		}
	}
	
	/// <summary>
	/// Los Angeles follows the same gate, on the LosAngeles ownership key.
	/// </summary>
	public void selectLevel7() {
		GameManager.airport = Airport.LosAngeles;
		GameManager.chooseRunwayButtonA = "RUNWAYS 06LR, 07LR";
		GameManager.chooseRunwayButtonB = "RUNWAYS 24LR, 25LR";
		if ((PlayerPrefs.GetInt("playerOwns_LosAngeles") == 1) || (GameManager.allLevelsUnlocked)) {
			StartCoroutine(Level7Coroutine());
		}
	}
	IEnumerator Level7Coroutine() {
		AsyncOperation async = SceneManager.LoadSceneAsync("ChooseTrafficPattern", LoadSceneMode.Single);
        removePurchaserListeners();
        LoadingBar.fillAmount = 0.0f;
		while (!async.isDone) {
			LoadingBar.fillAmount = async.progress;
			yield return null;
		}
	}
	
	/// <summary>
	/// Boston follows the same gate, on the Boston ownership key.
	/// </summary>
	public void selectLevel8() {
		GameManager.airport = Airport.Boston;
		GameManager.chooseRunwayButtonA = "RUNWAY 04LR, 09";
		GameManager.chooseRunwayButtonB = "RUNWAY 32, 33L, 27";
		if ((PlayerPrefs.GetInt("playerOwns_Boston") == 1) || (GameManager.allLevelsUnlocked)) {
			StartCoroutine(Level8Coroutine());
		}
	}
    IEnumerator Level8Coroutine() {
        AsyncOperation async = SceneManager.LoadSceneAsync("ChooseTrafficPattern", LoadSceneMode.Single);
        removePurchaserListeners();
        LoadingBar.fillAmount = 0.0f;
		while (!async.isDone) {
			LoadingBar.fillAmount = async.progress;
			yield return null;
		}
	}

    /// <summary>
    /// Seattle sets label B before label A; the order has no effect because both are written before
    /// the ownership check.
    /// </summary>
    public void selectLevel9() {
        GameManager.airport = Airport.Seattle;
        GameManager.chooseRunwayButtonB = "RUNWAY 34's";
        GameManager.chooseRunwayButtonA = "RUNWAY 16's";
        if ((PlayerPrefs.GetInt("playerOwns_Seattle") == 1) || (GameManager.allLevelsUnlocked)) {
			StartCoroutine(Level9Coroutine());
		}
	}
    IEnumerator Level9Coroutine() {
        AsyncOperation async = SceneManager.LoadSceneAsync("ChooseTrafficPattern", LoadSceneMode.Single);
        removePurchaserListeners();
        LoadingBar.fillAmount = 0.0f;
		while (!async.isDone) {
			LoadingBar.fillAmount = async.progress;
			yield return null;
		}
	}

    /// <summary>
    /// Gibraltar follows the same gate, on the Gibraltar ownership key.
    /// </summary>
    public void selectLevel10() {
        GameManager.airport = Airport.Gibraltar;
        GameManager.chooseRunwayButtonA = "RUNWAY 04LR, 09";
        GameManager.chooseRunwayButtonB = "RUNWAY 32, 33L, 27";
        if ((PlayerPrefs.GetInt("playerOwns_Gibraltar") == 1) || (GameManager.allLevelsUnlocked)) {
            StartCoroutine(Level10Coroutine());
        }
    }
    IEnumerator Level10Coroutine() {
        AsyncOperation async = SceneManager.LoadSceneAsync("ChooseTrafficPattern", LoadSceneMode.Single);
        removePurchaserListeners();
        LoadingBar.fillAmount = 0.0f;
        while (!async.isDone) {
            LoadingBar.fillAmount = async.progress;
            yield return null;
        }
    }

    /// <summary>
    /// San Diego follows the same gate, on the SanDiego ownership key.
    /// </summary>
    public void selectLevel11() {
        GameManager.airport = Airport.SanDiego;
        GameManager.chooseRunwayButtonA = "RUNWAY 04LR, 09";
        GameManager.chooseRunwayButtonB = "RUNWAY 32, 33L, 27";
        if ((PlayerPrefs.GetInt("playerOwns_SanDiego") == 1) || (GameManager.allLevelsUnlocked)) {
            StartCoroutine(Level11Coroutine());
        }
    }
    IEnumerator Level11Coroutine() {
        AsyncOperation async = SceneManager.LoadSceneAsync("ChooseTrafficPattern", LoadSceneMode.Single);
        removePurchaserListeners();
        LoadingBar.fillAmount = 0.0f;
        while (!async.isDone) {
            LoadingBar.fillAmount = async.progress;
            yield return null;
        }
    }
    /// <summary>
    /// Dallas follows the same gate, on the Dallas ownership key.
    /// </summary>
    public void selectLevel12() {
        GameManager.airport = Airport.Dallas;
        GameManager.chooseRunwayButtonA = "RUNWAY 04LR, 09";
        GameManager.chooseRunwayButtonB = "RUNWAY 32, 33L, 27";
        if ((PlayerPrefs.GetInt("playerOwns_Dallas") == 1) || (GameManager.allLevelsUnlocked)) {
            StartCoroutine(Level12Coroutine());
        }
    }
    IEnumerator Level12Coroutine() {
        AsyncOperation async = SceneManager.LoadSceneAsync("ChooseTrafficPattern", LoadSceneMode.Single);
        removePurchaserListeners();
        LoadingBar.fillAmount = 0.0f;
        while (!async.isDone) {
            LoadingBar.fillAmount = async.progress;
            yield return null;
        }
    }

    /// <summary>
    /// Looks up the Purchaser by name on every call and detaches its listeners. Each loading
    /// coroutine calls this right after starting its load, and a missing Purchaser object makes it
    /// throw.
    /// </summary>
    private void removePurchaserListeners() {
        GameObject.Find("Purchaser").GetComponent<Purchaser>().removeListeners();
    }

}
