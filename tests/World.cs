using System;
using System.IO;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Opens the host's scenes from a clean world and reads what the scripts logged.
/// </summary>
public static class World
{
	public static StringWriter log;

	/// <summary>An empty world, the game's shared state as at launch, and a fresh log. Set prefs after this.</summary>
	public static void Fresh()
	{
		Engine.Reset();
		GameManager.airport = Airport.KingstonJamaica;
		GameManager.gameMode = GameMode.continuousPlay;
		GameManager.emergencyRate = 0;
		GameManager.forMobile = GameManager.enableMASiap = GameManager.allLevelsUnlocked = GameManager.fullMobileVersion = false;
		GameManager.firstPlay = true;
		UnityPurchasing.testStorePays = false;
		// no shop server: requests are refused on this machine
		Environment.SetEnvironmentVariable("SHOP_SERVER", "http://127.0.0.1:1");
		log = new StringWriter();
		Console.SetOut(log);
		Scenes.Register();
	}

	/// <summary>Loads the scene as the host does and runs its first second.</summary>
	public static void Open(string scene)
	{
		Engine.LoadScene(scene);
		Engine.Run(1);
	}

	public static T Get<T>(string path) { return GameObject.Find(path).GetComponent<T>(); }
	public static Vector2 At(string path) { return Get<RectTransform>(path).anchoredPosition; }
	public static bool Active(string path) { return GameObject.Find(path) != null; }
}
