/*
 * Reads the command-line switches and a start scene, loads that scene, runs the engine once and
 * prints the scene. It then reads console lines until input ends or Engine.quit is set. Each line
 * is split into words: a built-in verb acts directly, and any other first word is tried first as
 * an object name followed by a method, then as a method name on every script in the scene, with
 * arguments converted by reflection. A failing command prints its innermost exception message, and
 * every non-empty line, failed or not, is followed by one more engine run.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// The host: does the engine's part for the game's scripts. It builds the scenes, runs the frames and passes
/// the player's typed input on, one command a line; see README.md.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		string start = "ChooseLevel";
		foreach (string arg in args)
		{
			// Any argument other than the two switches becomes the start scene, and the last one
			// wins: "--mobile Boston" sets forMobile and starts in Boston.
			if (arg == "--mobile") GameManager.forMobile = true;
			else if (arg == "--mas") GameManager.enableMASiap = true;
			else start = arg;
		}
		Scenes.Register();
		Engine.LoadScene(start);
		Engine.Run(1);
		Show();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			// Dropping empty entries keeps repeated spaces from making empty words, so a line of
			// blanks gives no words and is skipped without an engine run.
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			try { Command(words); }
			catch (Exception e) { Console.WriteLine("Could not run '" + line.Trim() + "': " + e.GetBaseException().Message); }
			Engine.Run(1);
		}
	}

	static void Command(string[] words)
	{
		switch (words[0])
		{
			// A missing second word throws IndexOutOfRangeException here, and Main's catch reports
			// it like any other failure.
			case "load": Engine.LoadScene(words[1]); return;
			// Parsing with the invariant culture makes "wait 0.5" read the same under every
			// locale.
			case "wait": Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture)); return;
			case "show": Show(); return;
			// The key name is matched case-insensitively, so "key escape" gives KeyCode.Escape.
			case "key": Input.Press(Enum.Parse<KeyCode>(words[1], true)); return;
			case "click": SceneObject(words[1]).GetComponent<Button>().onClick.Invoke(); return;
			case "set":
				GameObject target = SceneObject(words[1]);
				// The value is the rest of the line joined with single spaces, so "set InputField
				// hello   world" stores "hello world". A target with neither an InputField nor a
				// Slider fails with a NullReferenceException, which Main reports.
				string value = string.Join(' ', words.Skip(2));
				if (target.GetComponent<InputField>() != null) target.GetComponent<InputField>().text = value;
				else target.GetComponent<Slider>().value = float.Parse(value, CultureInfo.InvariantCulture);
				return;
		}
		GameObject only = GameObject.Find(words[0]);
		// The "object method args" form searches only that object's scripts. If the object is not
		// found, the line has one word, or no method matches, the first word is retried below as a
		// method name across all scripts.
		if (only != null && words.Length > 1 && CallMethod(only.GetComponents<MonoBehaviour>(), words[1], words.Skip(2).ToArray())) return;
		MonoBehaviour[] scripts = Engine.objects.SelectMany(go => go.GetComponents<MonoBehaviour>()).ToArray();
		if (!CallMethod(scripts, words[0], words.Skip(1).ToArray()))
			Console.WriteLine("Unknown command or object: " + string.Join(' ', words));
	}

	static GameObject SceneObject(string name)
	{
		GameObject go = GameObject.Find(name);
		// Throwing instead of returning null gives Main's catch a readable message naming the
		// object.
		if (go == null) throw new ArgumentException("no active object " + name + " in the scene");
		return go;
	}

	/// <summary>Calls that public method on each of the scripts whose own class has it, as a button wired to it would.</summary>
	static bool CallMethod(MonoBehaviour[] scripts, string name, string[] args)
	{
		bool found = false;
		foreach (MonoBehaviour script in scripts)
		{
			// DeclaredOnly skips methods inherited from base classes. A class declaring two public
			// overloads of the name makes GetMethod throw AmbiguousMatchException, which Main
			// reports.
			MethodInfo method = script.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly);
			// Methods are matched by parameter count only, and every matching script is called, so
			// one command can run on several objects.
			if (method == null || method.GetParameters().Length != args.Length) continue;
			found = true;
			// Arguments are converted before the call, so a conversion error is not caught below
			// and ends the whole command in Main's catch.
			object[] values = method.GetParameters().Select((p, i) => Argument(p.ParameterType, args[i])).ToArray();
			// An exception thrown inside the script arrives wrapped in TargetInvocationException.
			// It is logged against that script, and the loop goes on to the remaining scripts.
			try { method.Invoke(method.IsStatic ? null : script, values); }
			catch (TargetInvocationException e) { Engine.LogException(script, e.InnerException); }
		}
		return found;
	}

	static object Argument(Type type, string arg)
	{
		if (type == typeof(GameObject)) return SceneObject(arg);
		// This handles strings and primitive types: "3" becomes 3 for an int parameter. A string
		// cannot be converted to an enum this way, so ChangeType throws InvalidCastException.
		return Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
	}

	/// <summary>Prints each object of the scene, its active flag and what it shows.</summary>
	public static void Show()
	{
		Console.WriteLine("Scene " + Engine.sceneName + ":");
		// Only root objects are started here; each child is reached through the recursion in the
		// overload below.
		foreach (GameObject go in Engine.objects.Where(go => go.transform.parent == null).ToArray())
			Show(go.transform, 1);
	}

	static void Show(Transform t, int depth)
	{
		GameObject go = t.gameObject;
		string shows;
		// The first matching component decides the line. For example, an object holding both an
		// InputField and a Slider prints its text, never its slider value.
		if (go.GetComponent<Text>() != null) shows = "text \"" + go.GetComponent<Text>().text + "\"";
		else if (go.GetComponent<TextMeshProUGUI>() != null) shows = "text \"" + go.GetComponent<TextMeshProUGUI>().text + "\"";
		else if (go.GetComponent<InputField>() != null) shows = "text \"" + go.GetComponent<InputField>().text + "\"";
		else if (go.GetComponent<Image>() != null) shows = "fill " + go.GetComponent<Image>().fillAmount.ToString("F2", CultureInfo.InvariantCulture);
		else if (go.GetComponent<Slider>() != null) shows = "value " + go.GetComponent<Slider>().value.ToString(CultureInfo.InvariantCulture);
		else if (t is RectTransform rect) shows = "at " + rect.anchoredPosition;
		else shows = "position " + t.position + " rotation " + t.eulerAngles;
		// Indentation is two spaces per level, so roots get two spaces. activeSelf reports the
		// object's own flag, so a child under an inactive parent can still print "active".
		Console.WriteLine(new string(' ', 2 * depth) + go.name + (go.activeSelf ? " active " : " inactive ") + shows);
		for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), depth + 1);
	}
}
