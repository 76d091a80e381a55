// The engine's part for the game's scripts: starts with MainMenu, runs the frames and takes the player's commands from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public static class Program {

	public static void Main() {
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.SceneLoader = Scenes.Load;
		Engine.LoadScene("MainMenu");
		Engine.Frame();
		string line;
		while ((line = Console.ReadLine()) != null) {
			List<string> words = new List<string>();
			foreach (Match m in Regex.Matches(line, "\"([^\"]*)\"|(\\S+)")) words.Add(m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value);
			if (words.Count == 0) continue;
			if (words[0] == "quit") break;
			Command(words);
		}
		Engine.Broadcast("OnApplicationQuit");
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static void Command(List<string> w) {
		GameObject target = w.Count > 1 ? GameObject.Find(w[1]) : null;
		switch (w[0]) {
		case "click":
			object arg = null;
			if (w.Count > 3) arg = int.TryParse(w[3], out int n) ? (object)n : w[3];
			if (target == null) break;
			// A button that is not interactable ignores the click; ShowToolTip is the option's pointer-down, which it does not block.
			Button button = target.GetComponent<Button>();
			if (button != null && !button.interactable && w[2] != "ShowToolTip") {
				Console.Error.WriteLine(w[1] + " is not interactable");
				return;
			}
			// A country is clicked on the map: the left button goes down above the bottom band for a frame, then up.
			if (target.GetComponent<Country>() != null) {
				Vector3 onMap = new Vector3(Screen.width / 2, Screen.height / 2, 0);
				UnityEngine.Input.SetMouse(onMap, true);
				Engine.Frame();
				UnityEngine.Input.SetMouse(onMap, false);
			}
			target.SendMessage(w[2], arg);
			break;
		case "type":
			if (target != null) target.GetComponent<InputField>().text = w[2];
			break;
		case "slide":
			if (target != null) target.GetComponent<Slider>().value = Number(w[2]);
			break;
		case "mouse":
			UnityEngine.Input.SetMouse(new Vector3(Number(w[2]), Number(w[3]), 0), w[1] != "up");
			break;
		case "touch":
			UnityEngine.Input.SetTouches(
				new Touch { position = new Vector2(Number(w[1]), Number(w[2])), deltaPosition = new Vector2(Number(w[3]), Number(w[4])) },
				new Touch { position = new Vector2(Number(w[5]), Number(w[6])), deltaPosition = new Vector2(Number(w[7]), Number(w[8])) });
			break;
		case "wait":
			Engine.Run(Number(w[1]));
			return;
		case "show":
			if (target != null) {
				foreach (Text t in target.GetComponentsInChildren<Text>()) Console.WriteLine(t.text);
			}
			break;
		default:
			Console.Error.WriteLine("unknown command: " + w[0]);
			return;
		}
		if (w.Count > 1 && target == null && w[0] != "mouse" && w[0] != "touch") Console.Error.WriteLine("nothing active is named " + w[1]);
		Engine.Frame();
	}
}
