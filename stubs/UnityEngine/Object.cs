// Stand-in for Unity's object model: Object, GameObject, Component, MonoBehaviour, Transform and RectTransform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		string objectName = "";
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) {
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static void Destroy(Object o) { Engine.Destroy(o); }

		// Puts an active copy of a GameObject (a prefab or a scene object) into the scene: children and
		// components, fields copied, references inside the copy pointing into the copy.
		public static Object Instantiate(Object original) {
			var map = new Dictionary<Object, Object>();
			// Only a GameObject can be copied here, since a Component argument fails this cast,
			// whereas Unity also accepts a component and returns the cloned component.
			GameObject copy = ((GameObject)original).CloneTree(null, map);
			foreach (var pair in map) {
				if (pair.Key is Component from && !(from is Transform)) {
					for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType) {
						// Every instance field is copied, private and unserialized ones included,
						// whereas Unity copies only serialized fields.
						foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
							object value = f.GetValue(from);
							if (value is Object o && map.TryGetValue(o, out Object inCopy)) value = inCopy;
							f.SetValue(pair.Value, value);
						}
					}
					if (pair.Value is MonoBehaviour b) b.started = false;
				}
			}
			// The copy is always made active, unlike Unity, whose clone keeps the original's
			// active state.
			copy.SetActive(true);
			return copy;
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool asset;
		bool active = true;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) {
			this.name = name;
			// Every object gets a RectTransform, where Unity gives a plain Transform to objects
			// outside a canvas.
			var rect = new RectTransform();
			rect.gameObject = this;
			components.Add(rect);
			Engine.roots.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy {
			get {
				if (!active || destroyed) return false;
				Transform parent = transform.parent;
				return parent == null ? !asset : parent.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value) { active = value; }

		public T AddComponent<T>() where T : Component, new() {
			if (typeof(T) == typeof(RectTransform) || typeof(T) == typeof(Transform)) return (T)components[0];
			var c = new T();
			c.gameObject = this;
			Engine.FillEmptyCollections(c);
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

		// The object itself and its active children, depth first, in child order.
		public T[] GetComponentsInChildren<T>() {
			var found = new List<T>();
			Collect(found);
			return found.ToArray();
		}

		void Collect<T>(List<T> found) {
			if (!active) return;
			found.AddRange(components.OfType<T>());
			foreach (Transform child in transform.children) child.gameObject.Collect(found);
		}

		// Sees only scene objects that are active in the hierarchy.
		public static GameObject Find(string name) {
			foreach (GameObject root in Engine.roots.ToArray()) {
				GameObject hit = root.FindActive(name);
				if (hit != null) return hit;
			}
			return null;
		}

		GameObject FindActive(string wanted) {
			if (!active) return null;
			// Names are matched whole, so a slash-separated path that Unity's Find walks as a
			// hierarchy path is not found here.
			if (name == wanted) return this;
			foreach (Transform child in transform.children) {
				GameObject hit = child.gameObject.FindActive(wanted);
				if (hit != null) return hit;
			}
			return null;
		}

		// Calls the method of that name, public or private, on every MonoBehaviour of this object.
		public void SendMessage(string methodName, object value = null) {
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray()) Engine.Call(b, methodName, value);
		}

		internal GameObject CloneTree(Transform parent, Dictionary<Object, Object> map) {
			var copy = new GameObject(parent == null ? name + "(Clone)" : name);
			copy.active = active;
			map[this] = copy;
			map[transform] = copy.transform;
			var rect = (RectTransform)transform;
			var copyRect = (RectTransform)copy.transform;
			copyRect.position = rect.position;
			copyRect.localScale = rect.localScale;
			copyRect.sizeDelta = rect.sizeDelta;
			copyRect.anchorMin = rect.anchorMin;
			copyRect.anchorMax = rect.anchorMax;
			if (parent != null) copy.transform.SetParent(parent, false);
			foreach (Component c in components.Skip(1)) {
				var cc = (Component)Activator.CreateInstance(c.GetType());
				cc.gameObject = copy;
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in transform.children) child.gameObject.CloneTree(copy.transform, map);
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour {
		internal bool started;

		// Runs the iterator to its first yield at once.
		public Coroutine StartCoroutine(IEnumerator routine) {
			Engine.Resume(this, routine);
			return new Coroutine();
		}

		public void Invoke(string methodName, float time) {
			Engine.Schedule(this, time, () => Engine.Call(this, methodName, null));
		}
	}

	public class Transform : Component, IEnumerable {
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 position;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return parentTransform; } set { SetParent(value); } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		/// <summary>
		/// worldPositionStays is ignored and the stored position is left as it is either way,
		/// whereas Unity keeps the world position when it is true.
		/// </summary>
		public void SetParent(Transform newParent, bool worldPositionStays = true) {
			if (parentTransform != null) parentTransform.children.Remove(this);
			else Engine.roots.Remove(gameObject);
			parentTransform = newParent;
			if (newParent != null) newParent.children.Add(this);
			else Engine.roots.Add(gameObject);
		}

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}

	// A flat canvas: anchoredPosition is the position on the map.
	public class RectTransform : Transform {
		public Vector2 sizeDelta;
		public Vector2 anchorMin;
		public Vector2 anchorMax;
		public Vector2 anchoredPosition {
			get { return new Vector2(position.x, position.y); }
			set { position = new Vector3(value.x, value.y, position.z); }
		}
	}

	public sealed class Coroutine { }

	public sealed class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
