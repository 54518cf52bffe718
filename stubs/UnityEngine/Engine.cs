// Stand-in for the Unity engine's player loop, not the engine: the example and the tests run its frames.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		internal const BindingFlags Methods = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> toAwake = new List<MonoBehaviour>();
		internal static List<KeyValuePair<MonoBehaviour, IEnumerator>> coroutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
		internal static bool levelLoaded;

		internal static List<Component> Components() { return objects.SelectMany(go => go.components).ToList(); }

		// Calls a script's lifecycle or message method, private or not, when it has one.
		internal static void Send(MonoBehaviour behaviour, string method, params object[] args) {
			MethodInfo found = behaviour.GetType().GetMethod(method, Methods);
			if (found != null) found.Invoke(behaviour, found.GetParameters().Length == 0 ? null : args);
		}

		public static void Frame(float seconds) {
			Time.deltaTime = seconds;
			Time.time += seconds;
			MonoBehaviour[] waking = toAwake.ToArray();
			toAwake.Clear();
			// Awake waits for the next Frame here, whereas Unity calls it inside AddComponent when
			// the object is active.
			foreach (MonoBehaviour behaviour in waking) if (behaviour) Send(behaviour, "Awake");
			if (levelLoaded) {
				levelLoaded = false;
				// The level index is always 0 here; Unity passes the index of the scene just
				// loaded.
				foreach (MonoBehaviour behaviour in Behaviours(false)) Send(behaviour, "OnLevelWasLoaded", 0);
			}
			foreach (MonoBehaviour behaviour in Behaviours(true)) {
				if (!behaviour.started) {
					behaviour.started = true;
					Send(behaviour, "Start");
				}
			}
			foreach (string method in new[] { "FixedUpdate", "Update" })
				foreach (MonoBehaviour behaviour in Behaviours(true)) Send(behaviour, method);
			foreach (KeyValuePair<MonoBehaviour, IEnumerator> routine in coroutines.ToArray())
				if (!routine.Key || !routine.Value.MoveNext()) coroutines.Remove(routine);
			foreach (MonoBehaviour behaviour in Behaviours(true)) Send(behaviour, "OnGUI");
		}

		static IEnumerable<MonoBehaviour> Behaviours(bool activeOnly) {
			return Components().OfType<MonoBehaviour>().Where(b => b && (!activeOnly || b.enabled && b.gameObject.activeInHierarchy));
		}

		// Clears every object, the time, the input and PlayerPrefs, for the tests.
		public static void Reset() {
			foreach (GameObject go in objects.ToArray()) Object.Destroy(go);
			toAwake.Clear();
			coroutines.Clear();
			levelLoaded = false;
			Time.time = Time.deltaTime = 0;
			Input.joystickNames = new string[0];
			Input.axes.Clear();
			PlayerPrefs.values.Clear();
			Application.loadedLevelName = null;
		}
	}
}
