// Stand-in for UnityEngine.UI and UnityEngine.Events: the UI parts the scripts set, keeping their values; art is blank.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events {

	public class UnityEvent<T0> {
		readonly List<Action<T0>> listeners = new List<Action<T0>>();
		public void AddListener(Action<T0> call) { listeners.Add(call); }
		public void Invoke(T0 arg) { foreach (Action<T0> call in listeners.ToArray()) call(arg); }
	}
}

namespace UnityEngine.UI {

	public class CanvasRenderer {
		public float alpha = 1f;
		public void SetAlpha(float value) { alpha = value; }
	}

	public class Graphic : Behaviour {
		public Color color = Color.white;
		public CanvasRenderer canvasRenderer { get; } = new CanvasRenderer();
		/// <summary>
		/// The alpha is set at once and duration and ignoreTimeScale are ignored, whereas Unity
		/// fades over the duration.
		/// </summary>
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { canvasRenderer.SetAlpha(alpha); }
	}

	public class Text : Graphic {
		public string text = "";
		public Font font;
		public FontStyle fontStyle;
	}

	public class Image : Graphic {
		public Sprite sprite;
	}

	public struct ColorBlock {
		public Color normalColor;
		public Color highlightedColor;
	}

	public class Selectable : Behaviour {
		public bool interactable = true;
		public ColorBlock colors = new ColorBlock { normalColor = Color.white, highlightedColor = Color.white };
		/// <summary>
		/// Does nothing here, whereas Unity makes this the selected object of the event system.
		/// </summary>
		public void Select() { }
	}

	public class Button : Selectable { }

	// onValueChanged fires when the host sets a value.
	public class Slider : Selectable {
		float current;
		public float minValue, maxValue = 1f;
		public UnityEngine.Events.UnityEvent<float> onValueChanged = new UnityEngine.Events.UnityEvent<float>();
		public float value {
			get { return current; }
			set {
				float v = Mathf.Clamp(value, minValue, maxValue);
				if (v == current) return;
				current = v;
				onValueChanged.Invoke(v);
			}
		}
	}

	// The typed text shows in its textComponent.
	public class InputField : Selectable {
		public Text textComponent;
		public string text {
			get { return textComponent.text; }
			set { textComponent.text = value; }
		}
	}
}
