// Stand-in for Unity's UI (UnityEngine.UI): the values of the Text, Image and Toggle that the scripts
// set and read; nothing is drawn.
using System;

namespace UnityEngine.UI {
	public class Text : Component {
		public string text = "";
	}

	public class Image : Component {
		public Sprite sprite;
	}

	public class Toggle : Component {
		bool on;
		public ToggleEvent onValueChanged = new ToggleEvent();
		// A new value runs the listeners, as a click on the toggle does.
		public bool isOn {
			get => on;
			set {
				if (on != value) {
					on = value;
					onValueChanged.Invoke(value);
				}
			}
		}

		public class ToggleEvent {
			event Action<bool> oyentes;
			public void AddListener(Action<bool> call) => oyentes += call;
			public void Invoke(bool value) => oyentes?.Invoke(value);
		}
	}
}
