// Stand-in for Unity's value types and static services: vectors, colours, Mathf, Random, Time, Input, Screen,
// Application, PlayerPrefs, Debug, and the renderer parts the scripts set (blank art that keeps its values).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator *(float f, Vector2 v) { return new Vector2(f * v.x, f * v.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(float f, Vector3 v) { return new Vector3(f * v.x, f * v.y, f * v.z); }
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color black { get { return new Color(0, 0, 0); } }
		public static Color red { get { return new Color(1, 0, 0); } }
		public static Color yellow { get { return new Color(1, 0.92f, 0.016f); } }
	}

	public static class Mathf {
		public static float Min(float a, float b) { return a < b ? a : b; }
		public static int Min(int a, int b) { return a < b ? a : b; }
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static int Max(int a, int b) { return a > b ? a : b; }
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
		public static float Round(float f) { return (float)Math.Round(f); }
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
		public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
	}

	public static class Random {
		static System.Random generator = new System.Random();
		public static void InitState(int seed) { generator = new System.Random(seed); }
		public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
	}

	public static class Time {
		/// <summary>
		/// Always 0.02 seconds here, while Unity measures the real time of the last frame.
		/// </summary>
		public static float deltaTime { get { return Engine.FrameTime; } }
	}

	public struct Touch {
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
	}

	// The host sets the mouse and the touches; GetMouseButtonDown/Up are true for one frame.
	public static class Input {
		static bool held, wasHeld, down, up;
		static Touch[] touches = new Touch[0];
		static Touch[] nextTouches = new Touch[0];

		public static Vector3 mousePosition { get; private set; }
		/// <summary>
		/// Only button 0 is ever pressed in this stub; Unity also reports the right and middle
		/// buttons.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		// Host side: the left button's state and the pointer's position from now on.
		public static void SetMouse(Vector3 position, bool pressed) {
			mousePosition = position;
			held = pressed;
		}

		// Host side: the fingers on the screen during the next frame.
		public static void SetTouches(params Touch[] fingers) { nextTouches = fingers; }

		internal static void BeginFrame() {
			down = held && !wasHeld;
			up = !held && wasHeld;
			wasHeld = held;
			touches = nextTouches;
			nextTouches = new Touch[0];
		}

		internal static void EndFrame() {
			down = up = false;
			touches = new Touch[0];
		}
	}

	public static class Screen {
		/// <summary>
		/// Fixed at 1024 by 768, while Unity reports the actual window size.
		/// </summary>
		public static int width { get { return 1024; } }
		public static int height { get { return 768; } }
		public static bool fullScreen { get; set; }
	}

	public enum RuntimePlatform { OSXPlayer, WindowsPlayer, IPhonePlayer, Android, LinuxPlayer, WebGLPlayer }

	public static class Application {
		/// <summary>
		/// Always Linux here, whatever machine runs it.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static bool isWebPlayer { get { return false; } }
		public static string companyName { get { return "Torteren"; } }
		public static string productName { get { return "WorldPeaceSimulator"; } }

		// ~/.config/unity3d/COMPANY/PRODUCT, as Unity on Linux.
		public static string persistentDataPath {
			get {
				string home = Environment.GetEnvironmentVariable("HOME") ?? Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
				string path = Path.Combine(home, ".config", "unity3d", companyName, productName);
				Directory.CreateDirectory(path);
				return path;
			}
		}

		// Destroys every scene object at the end of this frame, then builds the named scene.
		public static void LoadLevel(string name) { Engine.RequestLevel(name); }
		/// <summary>
		/// Only prints the URL to standard error, while Unity opens it in a browser.
		/// </summary>
		public static void OpenURL(string url) { Console.Error.WriteLine("OpenURL: " + url); }
		public static void ExternalEval(string script) { Console.Error.WriteLine("ExternalEval: " + script); }
	}

	// One key=value a line in the file prefs in persistentDataPath, written at each Set.
	public static class PlayerPrefs {
		static Dictionary<string, string> values;
		static string loadedFrom;

		static Dictionary<string, string> Values() {
			string file = Path.Combine(Application.persistentDataPath, "prefs");
			if (file != loadedFrom) {
				loadedFrom = file;
				values = new Dictionary<string, string>();
				if (File.Exists(file)) {
					foreach (string line in File.ReadAllLines(file)) {
						int at = line.IndexOf('=');
						if (at > 0) values[line.Substring(0, at)] = line.Substring(at + 1);
					}
				}
			}
			return values;
		}

		static void Set(string key, string value) {
			Values()[key] = value;
			File.WriteAllLines(loadedFrom, values.Select(p => p.Key + "=" + p.Value));
		}

		public static int GetInt(string key, int defaultValue = 0) {
			return Values().TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
		}
		public static void SetInt(string key, int value) { Set(key, value.ToString()); }
		public static string GetString(string key, string defaultValue = "") {
			return Values().TryGetValue(key, out string v) ? v : defaultValue;
		}
		public static void SetString(string key, string value) { Set(key, value); }
		public static void DeleteAll() {
			Values().Clear();
			File.WriteAllText(loadedFrom, "");
		}
	}

	public static class Debug {
		/// <summary>
		/// Writes to standard error rather than Unity's console and log file.
		/// </summary>
		public static void Log(object message) { Console.Error.WriteLine(message); }
	}

	public class TextAsset : Object {
		public string text { get; private set; }
		public TextAsset(string text) { this.text = text; }
	}

	public class Sprite : Object { }

	public class Font : Object { }

	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public class Camera : Behaviour {
		public bool orthographic;
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;
	}

	public class LineRenderer : Component {
		public Vector3[] positions = new Vector3[0];
		public void SetVertexCount(int count) { Array.Resize(ref positions, count); }
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}

	public class AnimationState {
		public float speed = 1f;
		public float time;
		public float length = 1f;
	}

	public class Animation : Behaviour {
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public string playing;
		public AnimationState this[string name] {
			get {
				if (!states.ContainsKey(name)) states[name] = new AnimationState();
				return states[name];
			}
		}
		/// <summary>
		/// Only records the name; nothing is animated.
		/// </summary>
		public void Blend(string animation) { playing = animation; }
	}
}
