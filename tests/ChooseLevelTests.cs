/*
 * Checks the level-choosing screen: ownership kept in PlayerPrefs as "playerOwns_" plus the
 * airport, the buy buttons, the advert, store purchases and restores, unlock codes and their
 * popups, and the scene each choice loads. Panels are shown and hidden by moving them, so World.At
 * reads a position that is compared with the vectors below. Tests call the screen's methods or a
 * button's onClick, then step the engine so timers and loads advance; a finished load shows in
 * Engine.sceneName.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class ChooseLevelTests
{
	/// <summary>
	/// Expected positions: shown on screen, and the off-screen spots that the advert and the popups
	/// are moved to.
	/// </summary>
	static readonly Vector2 shown = new Vector2(0, 0), adHidden = new Vector2(0, -2415), popupHidden = new Vector2(0, -900);

	static UIControl_ChooseLevel Screen() { return World.Get<UIControl_ChooseLevel>("ChooseLevel"); }
	/// <summary>
	/// Reads the public field named airport + "_buy" by reflection, for example Dallas_buy. With no
	/// such field, GetField returns null and GetValue throws.
	/// </summary>
	static GameObject Buy(string airport) { return (GameObject)typeof(UIControl_ChooseLevel).GetField(airport + "_buy").GetValue(Screen()); }
	static string Log() { return World.log.ToString(); }

	static void OpenLevels()
	{
		World.Fresh();
		World.Open("ChooseLevel");
	}

	[Fact]
	public void OpeningHidesOwnedAirportsPricesThemAndAdvertisesOnALaterMobileVisit()
	{
		World.Fresh();
		GameManager.forMobile = true;
		PlayerPrefs.SetInt("playerOwns_Dallas", 1);
		World.Open("ChooseLevel");
		// Dallas was owned before the scene opened, so its buy button should be hidden while
		// Boston's shows. Every price should read USD$3.99 with no sale badge, and the advert
		// should stay hidden on this first visit.
		Assert.False(Buy("Dallas").activeSelf);
		Assert.True(Buy("Boston").activeSelf);
		foreach (string airport in Scenes.buyNames)
		{
			Assert.Equal("USD$3.99", Buy(airport).transform.Find("Text").GetComponent<Text>().text);
			Assert.False(Buy(airport).transform.Find("sale").gameObject.activeSelf);
		}
		Assert.Equal(adHidden, World.At("ChooseLevel/Advertisement"));

		// owning nothing, the advert always has an airport to offer
		PlayerPrefs.SetInt("playerOwns_Dallas", 0);
		World.Open("ChooseLevel");
		string chosen = Screen().chosenAdvertisement;
		// On this second mobile visit the advert is expected on screen with the chosen airport's
		// picture, and noThanksToAd moves it back off.
		Assert.Equal(shown, World.At("ChooseLevel/Advertisement"));
		Assert.Equal(shown, World.At("ChooseLevel/Advertisement/Airport_" + chosen + "_Image"));
		Screen().noThanksToAd();
		Assert.Equal(adHidden, World.At("ChooseLevel/Advertisement"));
	}

	[Fact]
	public void TheAdvertShowsTheChosenAirportsOwnPicture()
	{
		World.Fresh();
		foreach (string airport in new[] { "TorontoIsland", "RockyMountain", "LaGuardia", "Vancouver", "Castlegar", "LosAngeles", "Boston" })
			PlayerPrefs.SetInt("playerOwns_" + airport, 1);
		World.Open("ChooseLevel");
		// The chosen airport can differ from one draw to the next, so attemptToLoadAd is repeated
		// until Seattle comes up, at most 200 times.
		for (int i = 0; i < 200 && Screen().chosenAdvertisement != "Seattle"; i++) Screen().attemptToLoadAd();
		Assert.Equal("Try Seattle!", Screen().AirportName.text);
		Assert.Equal(shown, World.At("ChooseLevel/Advertisement/Airport_Seattle_Image"));
		Assert.NotEqual(shown, World.At("ChooseLevel/Advertisement/Airport_Boston_Image"));
	}

	[Fact]
	public void ChoosingAnAirportLoadsTheTrafficScreenOnlyWhenOwned()
	{
		OpenLevels();
		Screen().selectLevel2();
		Engine.Run(1);
		// Without playerOwns_TorontoIsland, 30 frames leave the scene unchanged, even though the
		// airport and the runway label are already set.
		Assert.Equal("ChooseLevel", Engine.sceneName);
		Assert.Equal(Airport.TorontoIsland, GameManager.airport);
		Assert.Equal("RUNWAYS 24,26,33", GameManager.chooseRunwayButtonA);

		PlayerPrefs.SetInt("playerOwns_TorontoIsland", 1);
		Screen().selectLevel2();
		Engine.Run(1);
		Assert.Equal("ChooseTrafficPattern", Engine.sceneName);

		OpenLevels();
		UIControl_ChooseLevel screen = Screen();
		screen.selectLevel1();
		// Two single frames let the loading bar fill a little before Run lets the load finish.
		Engine.Step();
		Engine.Step();
		Assert.True(screen.LoadingBar.fillAmount > 0);
		Engine.Run(1);
		Assert.Equal("ChooseTrafficPattern", Engine.sceneName);
		Assert.Equal(Airport.KingstonJamaica, GameManager.airport);
	}

	[Fact]
	public void TheStoreRefusesUnpaidPurchasesAndAPaidOneUnlocksTheAirport()
	{
		OpenLevels();
		GameObject.Find("Gibraltar_buy").GetComponent<Button>().onClick.Invoke();
		// Until testStorePays is set, the store refuses: the failure is logged, the wait overlay
		// is removed, and nothing is unlocked.
		Assert.Contains("Purchase failed - Product: 'gibraltar'", Log());
		Assert.Null(GameObject.Find("pleaseWait"));
		Assert.Equal(0, PlayerPrefs.GetInt("playerOwns_Gibraltar"));
		Assert.True(Buy("Gibraltar").activeSelf);

		UnityPurchasing.testStorePays = true;
		GameObject.Find("Gibraltar_buy").GetComponent<Button>().onClick.Invoke();
		// A paid purchase sets the flag and hides the button at once, and Gibraltar's level,
		// selectLevel10, then loads.
		Assert.Equal(1, PlayerPrefs.GetInt("playerOwns_Gibraltar"));
		Assert.False(Buy("Gibraltar").activeSelf);
		Screen().selectLevel10();
		Engine.Run(1);
		Assert.Equal("ChooseTrafficPattern", Engine.sceneName);
	}

	[Fact]
	public void RestoringOnThisPlatformRestoresNothingAndRechecksOwnedAirports()
	{
		OpenLevels();
		// The flag is set after the scene opened, so Dallas's button still shows until restoring,
		// which fails on this platform, rechecks the flags.
		PlayerPrefs.SetInt("playerOwns_Dallas", 1);
		GameObject.Find("RestorePurchasesButton").GetComponent<Button>().onClick.Invoke();
		Assert.Contains("RestorePurchases FAIL. Not supported on this platform", Log());
		Assert.False(Buy("Dallas").activeSelf);
		Assert.Null(GameObject.Find("pleaseWait"));
	}

	[Fact]
	public void BuyingThroughTheAdvertBuysItsAirportAndClosesIt()
	{
		OpenLevels();
		string chosen = Screen().chosenAdvertisement;
		Screen().makePurchaseThroughAdvertisement();
		// Without testStorePays the attempt fails. The paid retry buys the advertised airport and
		// hides the advert.
		Assert.Contains("Purchase failed", Log());
		Assert.Equal(0, PlayerPrefs.GetInt("playerOwns_" + chosen));
		UnityPurchasing.testStorePays = true;
		Screen().makePurchaseThroughAdvertisement();
		Assert.Equal(1, PlayerPrefs.GetInt("playerOwns_" + chosen));
		Assert.Equal(adHidden, World.At("ChooseLevel/Advertisement"));
	}

	[Fact]
	public void AWrongOrEmptyUnlockCodeIsRefused()
	{
		OpenLevels();
		Screen().showUnlockPanel();
		Assert.Equal(shown, World.At("ChooseLevel/UnlockPanel"));
		foreach (string code in new[] { "0000", "" })
		{
			Screen().placeholderText.text = "";
			Screen().inputField.text = code;
			// The placeholder is cleared first, so the refusal text must be written again.
			// Input.Press shows as a key down on the next frame, and Run(0.1) gives 3 frames.
			Input.Press(KeyCode.Return);
			Engine.Run(0.1f);
			Assert.Equal("Please support us :)", Screen().placeholderText.text);
			Assert.Equal("", Screen().inputField.text);
			Assert.Equal(shown, World.At("ChooseLevel/UnlockPanel"));
		}
		foreach (string airport in Scenes.buyNames)
			Assert.Equal(0, PlayerPrefs.GetInt("playerOwns_" + airport));
		Screen().cancelButton();
		Assert.Equal(popupHidden, World.At("ChooseLevel/UnlockPanel"));
	}

	[Fact]
	public void TheWhichAirportPopupsRunOnTheirTimersThenUnlockTheChosenAirport()
	{
		OpenLevels();
		UIControl_ChooseLevel screen = Screen();
		screen.showHelpWithUnlockPopup();
		Assert.Equal(shown, World.At("ChooseLevel/GetUnlockCode/HelpWithUnlock"));
		screen.hideHelpWithUnlockPopup();
		Assert.Equal(popupHidden, World.At("ChooseLevel/GetUnlockCode/HelpWithUnlock"));
		screen.showWhichAirportDidYouBuyPopup();
		screen.cancelWhichAirportDidYouBuyPopup();
		Assert.Equal(popupHidden, World.At("ChooseLevel/GetUnlockCode/WhichAirportDidYouBuy"));

		screen.showWhichAirportDidYouBuyPopup();
		Assert.Equal(shown, World.At("ChooseLevel/GetUnlockCode/WhichAirportDidYouBuy"));
		screen.seattle_selected();
		Assert.Equal(popupHidden, World.At("ChooseLevel/GetUnlockCode/WhichAirportDidYouBuy"));
		Assert.Equal(shown, World.At("ChooseLevel/GetUnlockCode/WaitWhileWeCheck"));
		// At 7.9 s, 237 frames in, the wait panel still shows. Three more frames reach 8 s, when
		// it gives way to WeHaveUnlocked, which hides 5 s later.
		Engine.Run(7.9f);
		Assert.Equal(shown, World.At("ChooseLevel/GetUnlockCode/WaitWhileWeCheck"));
		Engine.Run(0.1f);
		Assert.Equal(popupHidden, World.At("ChooseLevel/GetUnlockCode/WaitWhileWeCheck"));
		Assert.Equal(shown, World.At("ChooseLevel/GetUnlockCode/WeHaveUnlocked"));
		Engine.Run(5);
		Assert.Equal(popupHidden, World.At("ChooseLevel/GetUnlockCode/WeHaveUnlocked"));

		screen.unlockTheAirport();
		Assert.Equal(1, PlayerPrefs.GetInt("playerOwns_Seattle"));
		Assert.False(Buy("Seattle").activeSelf);
	}

	[Fact]
	public void TheMacAppStoreBuildLocksEveryAirportUnlessItsStoredCodeChecksOut()
	{
		World.Fresh();
		GameManager.enableMASiap = true;
		PlayerPrefs.SetInt("playerOwns_Boston", 1);
		// With MASiap enabled, every ownership flag is expected to be cleared on opening, Boston's
		// too, because the stored pair of values here doesn't check out.
		PlayerPrefs.SetInt("bfs7_first", 5);
		PlayerPrefs.SetInt("bfs7_second", 3);
		World.Open("ChooseLevel");
		foreach (string airport in Scenes.buyNames)
			Assert.Equal(0, PlayerPrefs.GetInt("playerOwns_" + airport));
		// Each airport's _mas marker is expected at a fixed position, and selectLevel8 must then
		// stay on this scene.
		Assert.Equal(new Vector2(1, 940), World.At("ChooseLevel/boston_mas"));
		Assert.Equal(new Vector2(-2129, 940), World.At("ChooseLevel/toronto_island_mas"));
		Screen().selectLevel8();
		Engine.Run(1);
		Assert.Equal("ChooseLevel", Engine.sceneName);

		Screen().showMASiapPopup();
		Assert.Equal(shown, World.At("ChooseLevel/howToBuyPopup"));
		Screen().hideMASiapPopup();
		Assert.Equal(new Vector2(0, -2832), World.At("ChooseLevel/howToBuyPopup"));
	}

	[Fact]
	public void IntroLoadsItsSceneAndQuitEndsTheRun()
	{
		OpenLevels();
		Screen().quitGame();
		// quitGame sets Engine.quit, and Run does no frames while it is set, so it is cleared by
		// hand before Intro is loaded.
		Assert.True(Engine.quit);
		Engine.quit = false;
		Screen().selectIntro();
		Engine.Run(1);
		Assert.Equal("Intro", Engine.sceneName);
	}
}
