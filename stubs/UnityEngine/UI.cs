// Stand-in for the Unity engine's UI and event system, not the engine: nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI {
	public class Selectable : Behaviour {
		public bool interactable = true;
		public bool IsInteractable() { return interactable; }
	}

	public class Button : Selectable {
		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		// Stand-in: a click as the engine delivers it, only to an active, interactable button.
		public void Click() {
			if (gameObject.activeInHierarchy && IsInteractable()) onClick.Invoke();
		}

		public class ButtonClickedEvent {
			List<Action> listeners = new List<Action>();
			public void AddListener(Action call) { listeners.Add(call); }
			public void RemoveAllListeners() { listeners.Clear(); }
			public void Invoke() { foreach (Action call in listeners.ToArray()) call(); }
		}
	}

	public class Text : Behaviour {
		public string text;
		public bool resizeTextForBestFit;
		public int resizeTextMinSize, resizeTextMaxSize;
		public RectTransform rectTransform { get { return (RectTransform)transform; } }
	}

	public class Image : Behaviour {
	}
}

namespace UnityEngine.EventSystems {
	public class EventSystem : MonoBehaviour {
		public GameObject currentSelectedGameObject { get; private set; }
		public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }
	}
}
