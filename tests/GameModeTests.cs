/*
 * Drives the game-mode chooser and the career-stats erase screen through the test engine, and
 * checks what each one shows, stores and loads. Each case starts from World.Fresh by way of
 * OpenAt, which sets the airport and an optional owned-airport pref before loading, because the
 * screen reads them when it opens. Time moves forward only through Engine.Run and Engine.Step.
 * Assertions read objects by scene path, the screen's component fields, GameManager's shared
 * fields and the loaded scene name.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameModeTests
{
	/// <summary>
	/// Finds the chooser component by its scene path, so it works only after OpenAt has loaded the
	/// scene.
	/// </summary>
	static UIControl_ChooseGameMode Screen() { return World.Get<UIControl_ChooseGameMode>("ChooseGameMode"); }

	/// <summary>
	/// A null ownedAirport marks no airport as owned; otherwise the pref key is "playerOwns_" plus
	/// that name, as with Dallas below.
	/// </summary>
	static void OpenAt(Airport airport, string ownedAirport = null)
	{
		// Fresh resets the shared state, so the airport and the pref are set after it and before
		// Open loads the screen that reads them.
		World.Fresh();
		GameManager.airport = airport;
		if (ownedAirport != null) PlayerPrefs.SetInt("playerOwns_" + ownedAirport, 1);
		World.Open("ChooseGameMode");
	}

	[Fact]
	public void OpeningOffersEmergenciesAndFireModesByAirport()
	{
		// Vancouver hides emergencies with its own message, while Kingston with no owned airport
		// asks for a purchase instead.
		OpenAt(Airport.Vancouver);
		Assert.False(World.Active("ChooseGameMode/EmergenciesOption"));
		Assert.Equal("Emergencies are not available at Vancouver Harbour.", World.Get<Text>("ChooseGameMode/NoEmergencies/Text").text);

		OpenAt(Airport.KingstonJamaica);
		Assert.False(World.Active("ChooseGameMode/EmergenciesOption"));
		Assert.Equal("Please buy at least one airport to unlock emergencies.", World.Get<Text>("ChooseGameMode/NoEmergencies/Text").text);
		Assert.False(World.Active("ChooseGameMode/FireButton"));

		// Owning Dallas unlocks emergencies at Kingston, and the message object is then absent.
		OpenAt(Airport.KingstonJamaica, "Dallas");
		Assert.True(World.Active("ChooseGameMode/EmergenciesOption"));
		Assert.False(World.Active("ChooseGameMode/NoEmergencies"));

		// Of the airports opened here, Castlegar is the one that shows the fire buttons and
		// instructions.
		OpenAt(Airport.Castlegar);
		Assert.True(World.Active("ChooseGameMode/FireButton"));
		Assert.True(World.Active("ChooseGameMode/LargeFireButton"));
		Assert.True(World.Active("ChooseGameMode/FireInstructions"));

		OpenAt(Airport.Boston);
		Assert.True(World.Active("ChooseGameMode/EmergenciesOption"));
		Assert.False(World.Active("ChooseGameMode/NoEmergencies"));
		Assert.True(World.Active("ChooseGameMode/Move100Button"));
		Assert.True(World.Active("ChooseGameMode/TimeTrialButton"));
		Assert.False(World.Active("ChooseGameMode/FireButton"));
		Assert.False(World.Active("ChooseGameMode/FireInstructions"));
		Assert.Equal("NONE", Screen().emergenciesNoneText.text);

		// Open has already run one second, so the explosion clone is checked at 2.9 seconds after
		// load and is gone by 3.1.
		Engine.Run(1.9f);
		Assert.True(World.Active("explosion(Clone)"));
		Engine.Run(0.2f);
		Assert.False(World.Active("explosion(Clone)"));
	}

	[Fact]
	public void TheSliderSetsTheEmergencyRateAndItsLabel()
	{
		OpenAt(Airport.Boston);
		UIControl_ChooseGameMode screen = Screen();
		// Labels are indexed by the truncated slider value, so 2.7 reads labels[2], SOME, and sets
		// emergencyRate to 2; index 0 stays blank because zero shows NONE in a separate text.
		string[] labels = { "", "FEW", "SOME", "MAX" };
		foreach (float value in new[] { 1f, 2.7f, 3f })
		{
			screen.emergenciesSlider.value = value;
			Assert.Equal(labels[(int)value], screen.emergenciesRateText.text);
			Assert.Equal("", screen.emergenciesNoneText.text);
			Assert.Equal((int)value, GameManager.emergencyRate);
		}
		// A value above 3 still shows MAX, while the rate keeps the raw 5.
		screen.emergenciesSlider.value = 5;
		Assert.Equal("MAX", screen.emergenciesRateText.text);
		Assert.Equal(5, GameManager.emergencyRate);
		// Zero moves the text to emergenciesNoneText and blanks the rate label.
		screen.emergenciesSlider.value = 0;
		Assert.Equal("NONE", screen.emergenciesNoneText.text);
		Assert.Equal("", screen.emergenciesRateText.text);
		Assert.Equal(0, GameManager.emergencyRate);
	}

	[Fact]
	public void EachModeLoadsTheAirportsSceneBehindTheLoadingBar()
	{
		// Each pair holds a selection call and the GameMode it must store in GameManager.
		var modes = new (Action<UIControl_ChooseGameMode> select, GameMode mode)[]
		{
			(s => s.selectContinuousPlay(), GameMode.continuousPlay), (s => s.selectBuildingTraffic(), GameMode.buildingTraffic),
			(s => s.selectTimeTrial(), GameMode.timeTrial), (s => s.selectMove100(), GameMode.move100),
			(s => s.selectFire(), GameMode.fire), (s => s.selectLargeFire(), GameMode.largeFire),
		};
		foreach (var (select, mode) in modes)
		{
			// Reopening for each mode gives every selection a fresh screen at Castlegar, where the
			// fire modes are offered.
			OpenAt(Airport.Castlegar);
			UIControl_ChooseGameMode screen = Screen();
			select(screen);
			Assert.Equal(mode, GameManager.gameMode);
			Assert.True(screen.LoadingScene.activeSelf);
			// Two steps after selection the loading bar must have started filling, and within one
			// more second the airport's own scene has loaded.
			Engine.Step();
			Engine.Step();
			Assert.True(screen.LoadingBar.fillAmount > 0);
			Engine.Run(1);
			Assert.Equal("Castlegar", Engine.sceneName);
		}
		// Choosing a traffic pattern switches to its own scene after a single step.
		OpenAt(Airport.Gibraltar);
		Screen().selectChooseTrafficPattern();
		Engine.Step();
		Assert.Equal("ChooseTrafficPattern", Engine.sceneName);
	}

	[Fact]
	public void CareerStatsEraseAsksFirstThenDeletesEverySavedPref()
	{
		// The owned-airport pref acts as a marker for whether the saved prefs survive.
		World.Fresh();
		PlayerPrefs.SetInt("playerOwns_Boston", 1);
		World.Open("CareerStatsExplained");
		CareerStatsExplained screen = World.Get<CareerStatsExplained>("CareerStatsExplained");
		Assert.False(screen.panel.activeSelf);
		screen.selectErase();
		Assert.True(screen.panel.activeSelf);
		// Cancel closes the confirmation without deleting anything.
		screen.selectCancel();
		Assert.False(screen.panel.activeSelf);
		Assert.True(PlayerPrefs.HasKey("playerOwns_Boston"));
		screen.selectErase();
		// Delete removes the marker pref and returns to CareerStats after one step.
		screen.selectDelete();
		Engine.Step();
		Assert.False(PlayerPrefs.HasKey("playerOwns_Boston"));
		Assert.Equal("CareerStats", Engine.sceneName);

		// Back also leads to CareerStats.
		World.Open("CareerStatsExplained");
		World.Get<CareerStatsExplained>("CareerStatsExplained").selectBack();
		Engine.Step();
		Assert.Equal("CareerStats", Engine.sceneName);
	}
}
