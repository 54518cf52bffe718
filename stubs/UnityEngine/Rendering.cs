// Stand-in for the Unity engine's cameras, canvases and immediate-mode GUI, not the engine: nothing is drawn.
using System.Linq;

namespace UnityEngine {
	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

	public class Canvas : Behaviour {
		public RenderMode renderMode;
	}

	public class CanvasGroup : Component {
		public float alpha = 1;
		public bool interactable = true;
		public bool blocksRaycasts = true;
	}

	public class Camera : Behaviour {
		// Stand-in: screen pixels per world unit, in place of a projection.
		public float pixelsPerUnit = 100;

		public static Camera main { get { return Object.FindObjectsOfType(typeof(Camera)).OfType<Camera>().FirstOrDefault(c => c.enabled); } }

		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) * pixelsPerUnit, (p.y - c.y) * pixelsPerUnit, p.z - c.z);
		}
	}

	public class GUIStyle {
	}

	public static class GUI {
		public delegate void WindowFunction(int id);
	}

	// Immediate-mode drawing is not rebuilt: a toggle keeps its value and a button is never pressed.
	public static class GUILayout {
		public static Rect Window(int id, Rect rect, GUI.WindowFunction func, string text) { func(id); return rect; }
		public static void Space(float pixels) { }
		public static bool Toggle(bool value, string text) { return value; }
		public static bool Button(string text) { return false; }
		public static void Label(string text) { }
	}
}
