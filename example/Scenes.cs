/*
 * Builds each scene's objects in code and registers the builders by scene name: ChooseLevel,
 * ChooseGameMode and CareerStatsExplained, plus one shared AirportScene for every Airport name.
 * Make creates an object with its components and parent. The builders then fill the scripts'
 * public fields, directly where the field is known and through Set where its name is composed from
 * an airport name. Names and hierarchy matter as well as the fields: the scripts look objects up
 * by name or path, and AircraftPath reads the children of "Gates/gateN" in index order.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// The game's scenes, built in code as the editor's scenes would hold them: the objects the scripts find by
/// name or path, and the scripts' public fields filled as the Inspector would.
/// </summary>
public static class Scenes
{
	/// <summary>The buy buttons' names, less "_buy", and the Mac App Store overlays' names, less "_mas", in the same order.</summary>
	public static readonly string[] buyNames = { "TorontoIsland", "RockyMountain", "LaGuardia", "Vancouver", "Castlegar", "LosAngeles", "Boston", "Seattle", "Gibraltar", "SanDiego", "Dallas" };
	/// <summary>
	/// Paired with buyNames by index in ChooseLevel, so both arrays must keep the same order and
	/// the same length (eleven each). Entry i gives the field and object "toronto_island_mas" for
	/// "TorontoIsland".
	/// </summary>
	static readonly string[] masNames = { "toronto_island", "rocky_mountain", "laguardia", "vancouver", "castlegar", "los_angeles", "boston", "seattle", "gibraltar", "sandiego", "dallas" };

	public static void Register()
	{
		// Dictionary indexer assignment means a second Register call replaces the entries instead
		// of throwing.
		Engine.scenes["ChooseLevel"] = ChooseLevel;
		Engine.scenes["ChooseGameMode"] = ChooseGameMode;
		Engine.scenes["CareerStatsExplained"] = CareerStatsExplained;
		// The scenes are keyed by the enum's twelve names, so KingstonJamaica and all eleven other
		// airports build the same AirportScene layout.
		foreach (string airport in Enum.GetNames(typeof(Airport)))
			Engine.scenes[airport] = AirportScene;
	}

	/// <summary>
	/// With a null parent the object stays a root, and Show prints it at the top level.
	/// </summary>
	static GameObject Make(string name, GameObject parent, params Type[] components)
	{
		GameObject go = new GameObject(name, components);
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>
	/// The RectTransform makes Show print this object as "at (x, y)" instead of a world position
	/// and rotation.
	/// </summary>
	static GameObject Panel(string name, GameObject parent, float x, float y)
	{
		GameObject go = Make(name, parent, typeof(RectTransform));
		go.GetComponent<RectTransform>().anchoredPosition = new Vector2(x, y);
		return go;
	}

	static Text Label(string name, GameObject parent, string text)
	{
		Text label = Make(name, parent, typeof(Text)).GetComponent<Text>();
		label.text = text;
		return label;
	}

	/// <summary>
	/// The field must be public, because GetField with a name alone finds only public members. A
	/// misspelt name gives null and a NullReferenceException at SetValue, and a value of the wrong
	/// type makes SetValue throw. So the Text passed at the buy_text call and the GameObjects
	/// passed elsewhere must match the declared field types.
	/// </summary>
	static void Set(object script, string field, object value) { script.GetType().GetField(field).SetValue(script, value); }

	static Image LoadingBar(GameObject loadingScene)
	{
		Image bar = Make("LoadingBar", loadingScene, typeof(Image)).GetComponent<Image>();
		// The Image stub starts at a fill of 1, so the bar is reset here to begin empty.
		bar.fillAmount = 0;
		return bar;
	}

	/// <summary>The airport selection screen, where the game starts.</summary>
	public static void ChooseLevel()
	{
		Make("Purchaser", null, typeof(Purchaser));
		GameObject canvas = Make("ChooseLevel", null, typeof(RectTransform), typeof(UIControl_ChooseLevel));
		UIControl_ChooseLevel ui = canvas.GetComponent<UIControl_ChooseLevel>();
		ui.LoadingScene = Make("LoadingScene", canvas);
		ui.LoadingBar = LoadingBar(ui.LoadingScene);

		ui.Advertisement = Panel("Advertisement", canvas, 0, -2415);
		for (int i = 0; i < buyNames.Length; i++)
		{
			string airport = buyNames[i];
			// Each airport's image panel is a child of Advertisement, for example
			// "Airport_Boston_Image" stored in the field of the same name.
			Set(ui, "Airport_" + airport + "_Image", Panel("Airport_" + airport + "_Image", ui.Advertisement, 3000, 0));
			// The buy buttons are created as roots, not under the canvas, so "click Boston_buy"
			// finds each by its plain name.
			GameObject buy = Make(airport + "_buy", null, typeof(RectTransform), typeof(Button));
			Set(ui, airport + "_buy", buy);
			// Every buy button's label is named "Text", so the script reaches these labels through
			// the fields set here, not by name.
			Set(ui, airport + "_buy_text", Label("Text", buy, "BUY"));
			Set(ui, airport + "_buy_sale", Label("sale", buy, "SALE").gameObject);
			Set(ui, masNames[i] + "_mas", Panel(masNames[i] + "_mas", canvas, 0, 5700));
		}
		ui.AirportName = Make("AirportName", ui.Advertisement, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
		ui.AirportDescription = Make("AirportDescription", ui.Advertisement, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();

		ui.UnlockPanel = Panel("UnlockPanel", canvas, 0, -900);
		// The set command reaches this field by the name "InputField"; the placeholder Label is
		// its child.
		GameObject field = Make("InputField", ui.UnlockPanel, typeof(InputField));
		ui.inputField = field.GetComponent<InputField>();
		ui.placeholderText = Label("Placeholder", field, "Enter your unlock code");

		GameObject getUnlockCode = Make("GetUnlockCode", canvas, typeof(RectTransform));
		// These popups are stored in no field, so the scripts must find them by name under
		// GetUnlockCode.
		foreach (string popup in new[] { "WhichAirportDidYouBuy", "WaitWhileWeCheck", "WeHaveUnlocked", "HelpWithUnlock" })
			Panel(popup, getUnlockCode, 0, -900);
		Panel("howToBuyPopup", canvas, 0, -2832);

		// The following objects are also unstored roots, found by name or holding scripts of their
		// own.
		Make("RestorePurchasesButton", null, typeof(RectTransform), typeof(Button));
		Label("pleaseWait", null, "Please wait...");
		Make("GetPrices", null, typeof(GetPrices));
		Make("InitializeUGS", null, typeof(InitializeUGS));
	}

	/// <summary>The game-mode screen; its slider runs EmergenciesAdjust when moved.</summary>
	public static void ChooseGameMode()
	{
		GameObject canvas = Make("ChooseGameMode", null, typeof(UIControl_ChooseGameMode));
		UIControl_ChooseGameMode ui = canvas.GetComponent<UIControl_ChooseGameMode>();
		ui.emergenciesOption = Make("EmergenciesOption", canvas);
		ui.emergenciesSlider = Make("EmergenciesSlider", ui.emergenciesOption, typeof(Slider)).GetComponent<Slider>();
		// The Slider stub invokes its listeners only when the value actually changes. So "set
		// EmergenciesSlider 2" runs EmergenciesAdjust, and setting 2 again does not. The lambda
		// discards the new value.
		ui.emergenciesSlider.onValueChanged.AddListener(value => ui.EmergenciesAdjust());
		ui.emergenciesNoneText = Label("EmergenciesNone", ui.emergenciesOption, "");
		ui.emergenciesRateText = Label("EmergenciesRate", ui.emergenciesOption, "");
		ui.noEmergenciesGameObject = Make("NoEmergencies", canvas);
		ui.noEmergenciesText = Label("Text", ui.noEmergenciesGameObject, "");

		ui.m100Button = Make("Move100Button", canvas);
		ui.ttButton = Make("TimeTrialButton", canvas);
		ui.fireButton = Make("FireButton", canvas);
		ui.largeFireButton = Make("LargeFireButton", canvas);
		ui.fireInstructions = Make("FireInstructions", canvas);
		ui.LoadingScene = Make("LoadingScene", canvas);
		// This screen's loading panel starts inactive, whereas ChooseLevel's is left active as
		// Make created it.
		ui.LoadingScene.SetActive(false);
		ui.LoadingBar = LoadingBar(ui.LoadingScene);
		// the prefab, kept out of sight
		ui.explosion = Make("explosion", Make("Prefabs", null));
		// Only the Prefabs parent is deactivated, so explosion keeps activeSelf true and Show
		// lists it as "active" beneath an inactive parent.
		ui.explosion.transform.parent.gameObject.SetActive(false);
	}

	public static void CareerStatsExplained()
	{
		GameObject canvas = Make("CareerStatsExplained", null, typeof(CareerStatsExplained));
		canvas.GetComponent<CareerStatsExplained>().panel = Make("ErasePanel", canvas);
	}

	/// <summary>
	/// Any airport: Main, the twelve gates (1 to 5 on apron 1, 6 to 12 on apron 2) each with its lead-in and stand
	/// waypoints, two aircraft, the push-back jeep, the tanker, the cargo truck, a door and a jet bridge.
	/// </summary>
	public static void AirportScene()
	{
		Main main = Make("Main", null, typeof(Main)).GetComponent<Main>();
		// The aircraft below take their Y position from this value.
		main.fieldElevation = 3;
		Make("GateManager", null, typeof(GateManager));
		GameObject gates = Make("Gates", null);
		for (int g = 1; g <= 12; g++)
		{
			GameObject gate = Make("gate" + g, gates);
			// Gates 1 to 5 sit at z 200 and gates 6 to 12 at z -200, spaced 40 apart in x: gate3
			// is at (120, 0, 200) and gate8 at (320, 0, -200).
			gate.transform.localPosition = new Vector3(40 * g, 0, g <= 5 ? 200 : -200);
			// The lead-in is offset 60 toward z 0 (gate3's at z 140, gate8's at z -140). It is
			// created before stand, so addGateWaypoints, which reads children by index, adds the
			// lead-in first and the stand second.
			Make("leadIn", gate).transform.localPosition = new Vector3(0, 0, g <= 5 ? -60 : 60);
			// With no offset, the stand waypoint lies at the gate's own position.
			Make("stand", gate);
		}

		Aircraft[] aircraft = new Aircraft[2];
		for (int i = 0; i < 2; i++)
		{
			GameObject go = Make("aircraft" + (i + 1), null, typeof(Aircraft), typeof(AircraftPath));
			Aircraft a = aircraft[i] = go.GetComponent<Aircraft>();
			// arrayPos matches the index in the local array, and aircraft1 is on apron 1,
			// aircraft2 on apron 2.
			a.arrayPos = i;
			a.apron = i + 1;
			a.aircraftType = AircraftType.A320;
			// The chained assignment sets all three speeds to 15.
			a.taxiSpeed = a.speed = a.speedAssigned = 15;
			a.heading = 90;
			a.noseWheelOffset = new Vector3(0, 0, 12);
			a.aircraftPath = go.GetComponent<AircraftPath>();
			a.main = main;
			// aircraft1 starts at (100, 3, 120) and aircraft2 at (100, 3, -120).
			go.transform.position = new Vector3(100, main.fieldElevation, i == 0 ? 120 : -120);
			// The rotation is set from heading so the field and the transform agree: 90 gives a Y
			// angle of 90.
			go.transform.eulerAngles = new Vector3(0, a.heading, 0);
		}

		GameObject jeep = Make("jeep", null, typeof(JeepMotion), typeof(SpinJeepWheels));
		jeep.transform.position = new Vector3(-50, 0.2f, 0);
		// The jeep is tied to aircraft1, whose A320 type is the one the jeep serves.
		jeep.GetComponent<JeepMotion>().aircraft = aircraft[0];
		SpinJeepWheels spin = jeep.GetComponent<SpinJeepWheels>();
		spin.jeepMotion = jeep.GetComponent<JeepMotion>();
		foreach (string wheel in new[] { "frontLeftWheel", "frontRightWheel", "midLeftWheel", "midRightWheel", "rearLeftWheel", "rearRightWheel" })
			Set(spin, wheel, Make(wheel, jeep));

		GameObject tanker = Make("tanker", null, typeof(VehicleMotion));
		tanker.transform.position = new Vector3(-80, 0.2f, 40);
		tanker.GetComponent<VehicleMotion>().vehicleType = "tanker";
		GameObject chassis = Make("chassis", tanker);
		// The tanker's wheels hang under two axles inside a chassis, while the cargo truck's two
		// wheels are its direct children.
		GameObject frontAxle = Make("frontAxle", chassis), rearAxle = Make("rearAxle", chassis);
		Make("wheel1", frontAxle); Make("wheel2", frontAxle); Make("wheel3", rearAxle); Make("wheel4", rearAxle);

		GameObject cargoTruck = Make("cargoTruck", null, typeof(VehicleMotion));
		cargoTruck.transform.position = new Vector3(-80, 0.2f, -40);
		cargoTruck.GetComponent<VehicleMotion>().vehicleType = "cargoTruck";
		Make("wheel1", cargoTruck); Make("wheel2", cargoTruck);

		GameObject door = Make("door", null, typeof(DoorScript));
		door.transform.position = new Vector3(60, 4, 180);
		DoorScript doorScript = door.GetComponent<DoorScript>();
		// DoorScript's fields hold Transforms, so each new child is stored as its transform.
		doorScript.wheel1 = Make("wheel1", door).transform;
		doorScript.wheel2 = Make("wheel2", door).transform;
		doorScript.shadow = Make("shadow", door).transform;

		GameObject jetBridge = Make("jetBridge", null, typeof(GateHeightScript));
		jetBridge.transform.position = new Vector3(80, 5, 180);
		jetBridge.GetComponent<GateHeightScript>().gateAngle = 6;
	}
}
