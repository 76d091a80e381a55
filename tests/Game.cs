// Test helper: a fresh $HOME for persistentDataPath, seeded Random, and a scene built by the example's own code.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public static class Game {

	/// <summary>
	/// HOME and the Random seed are process-wide, which is why the assembly runs tests one at a
	/// time.
	/// </summary>
	public static void Fresh(int seed = 1) {
		// A new Guid folder per call, so no test reads a save file left by another.
		string home = Path.Combine(Path.GetTempPath(), "worldpeace-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(home);
		Environment.SetEnvironmentVariable("HOME", home);
		UnityEngine.Random.InitState(seed);
		Engine.SceneLoader = Scenes.Load;
	}

	public static void Load(string scene) {
		Engine.LoadScene(scene);
		// One frame after loading, so the new scene has run once before the test looks at it.
		Engine.Frame();
	}

	public static GameObject Find(string name) { return GameObject.Find(name); }

	// A scene root that is inactive, which GameObject.Find does not see.
	public static GameObject Inactive(string name) {
		// Reads Engine's private static roots list by name; renaming that field breaks this
		// helper.
		var roots = (System.Collections.Generic.List<GameObject>)typeof(Engine).GetField("roots", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
		return roots.First(r => r.name == name);
	}

	// What the scripts write to standard error (OpenURL, ExternalEval) while the action runs.
	public static string Stderr(Action action) {
		var captured = new StringWriter();
		TextWriter error = Console.Error;
		Console.SetError(captured);
		try {
			action();
		} finally {
			// Restored in finally, so a throwing action still leaves Console.Error as it was.
			Console.SetError(error);
		}
		return captured.ToString();
	}

	public static void Click(string obj, string method, object arg = null) {
		GameObject.Find(obj).SendMessage(method, arg);
		Engine.Frame();
	}

	public static string Text(string name) { return GameObject.Find(name).GetComponent<Text>().text; }

	public static CheckWars World { get { return Find("Countries").GetComponent<CheckWars>(); } }

	public static Country Country(string name) { return Find(name).GetComponent<Country>(); }

	// The news log, newest first.
	public static string[] News { get { return World.scrollTextObj.GetComponent<ScrollText>().logTexts.Select(t => t.text).ToArray(); } }

	public static T Field<T>(object o, string name) {
		// Reads public or private instance fields; an unknown name makes GetField return null and
		// the call throw.
		return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
	}

	public static void SetField(object o, string name, object value) {
		o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(o, value);
	}

	// Opens the map on a later start, as the intro shows it.
	public static void OpenMap(int scenario = -1) {
		PlayerPrefs.SetInt("intro", 1);
		PlayerPrefs.SetInt("scenario", scenario);
		Load("WorldMap");
		Engine.Run(0.2f);
	}

	// Opens the map with a country picked and the simulation running, as the player starts it.
	public static void Play(string country, int scenario = -1) {
		// tutorial 1 is what a finished help screen leaves, so CountrySelected starts the
		// simulation without the Help step.
		PlayerPrefs.SetInt("tutorial", 1);
		OpenMap(scenario);
		Click("Countries", "StartGame");
		Click(country, "ShowInfo");
		Click("Countries", "CountrySelected");
		Engine.Run(0.6f);
	}
}
