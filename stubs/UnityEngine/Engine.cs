// The engine stand-in's own entry, not a Unity API: the scene, the frames on simulated time, coroutines,
// Invoke, messages and scene loading, for the host program (the example and the tests) that plays Unity's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		public const float FrameTime = 0.02f;

		internal static readonly List<GameObject> roots = new List<GameObject>();
		static List<(MonoBehaviour owner, double due, Action action)> scheduled = new List<(MonoBehaviour, double, Action)>();
		static string pendingLevel;
		internal static double now;

		// Builds a scene by name; the host registers it, Application.LoadLevel goes through it.
		public static Action<string> SceneLoader;

		// Takes an object out of the scene: a prefab is an asset that only Instantiate brings in.
		public static GameObject MakeAsset(GameObject go) {
			roots.Remove(go);
			go.asset = true;
			return go;
		}

		public static void LoadScene(string name) {
			foreach (GameObject root in roots.ToArray()) Destroy(root);
			scheduled.Clear();
			pendingLevel = null;
			SceneLoader(name);
		}

		internal static void RequestLevel(string name) { pendingLevel = name; }

		// One frame: Start for what became active, Update, then the coroutines and Invokes that are due.
		public static void Frame() {
			Input.BeginFrame();
			MonoBehaviour[] live = Behaviours();
			foreach (MonoBehaviour b in live) {
				if (!b.started && Alive(b)) {
					b.started = true;
					Call(b, "Start", null);
				}
			}
			foreach (MonoBehaviour b in live) {
				if (b.started && Alive(b)) Call(b, "Update", null);
			}
			now += FrameTime;
			foreach (var entry in scheduled.Where(s => s.due <= now + 1e-6).ToList()) {
				scheduled.Remove(entry);
				if (!entry.owner.gameObject.destroyed) Guard(entry.action);
			}
			Input.EndFrame();
			if (pendingLevel != null) LoadScene(pendingLevel);
		}

		public static void Run(float seconds) {
			int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
			for (int i = 0; i < frames; i++) Frame();
		}

		// Sends a message such as OnApplicationQuit or OnApplicationPause to every active script.
		public static void Broadcast(string message, object value = null) {
			foreach (MonoBehaviour b in Behaviours()) Call(b, message, value);
		}

		static bool Alive(MonoBehaviour b) { return b.gameObject.activeInHierarchy; }

		static MonoBehaviour[] Behaviours() {
			return roots.ToArray().SelectMany(root => root.GetComponentsInChildren<MonoBehaviour>()).ToArray();
		}

		internal static void Schedule(MonoBehaviour owner, float delay, Action action) {
			scheduled.Add((owner, now + delay, action));
		}

		internal static void Resume(MonoBehaviour owner, IEnumerator routine) {
			bool more = false;
			Guard(() => more = routine.MoveNext());
			if (!more) return;
			float delay = routine.Current is WaitForSeconds w ? w.seconds : 0f;
			Schedule(owner, delay, () => Resume(owner, routine));
		}

		// Calls a method by name, public or private; what a script throws goes to standard error.
		internal static void Call(MonoBehaviour target, string methodName, object value) {
			for (Type t = target.GetType(); t != typeof(MonoBehaviour); t = t.BaseType) {
				MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length <= 1);
				if (m == null) continue;
				object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
				Guard(() => m.Invoke(target, args));
				return;
			}
		}

		static void Guard(Action action) {
			try {
				action();
			} catch (Exception e) {
				if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
				Console.Error.WriteLine(e);
			}
		}

		// Destroy calls OnDestroy and removes the object with its children.
		internal static void Destroy(Object o) {
			GameObject go = o as GameObject ?? (o as Component)?.gameObject;
			if (go == null || go.destroyed) return;
			if (o is Component c && !(o is Transform)) {
				if (c is MonoBehaviour mb) Call(mb, "OnDestroy", null);
				go.components.Remove(c);
				c.destroyed = true;
				return;
			}
			foreach (Transform child in go.transform.children.ToArray()) Destroy(child.gameObject);
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray()) Call(b, "OnDestroy", null);
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			else roots.Remove(go);
			go.destroyed = true;
			foreach (Component comp in go.components) comp.destroyed = true;
		}

		// As Unity's serializer does: null public List<T> and array fields get an empty value.
		internal static void FillEmptyCollections(Component c) {
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) {
				if (f.GetValue(c) != null) continue;
				if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
				else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(f.FieldType));
			}
		}
	}
}
