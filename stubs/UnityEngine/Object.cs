// Stand-in for the Unity engine, not the engine: its objects, components and the scene that holds them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }
		internal bool destroyed;
		internal virtual bool alive { get { return !destroyed; } }

		public static implicit operator bool(Object o) { return o != null && o.alive; }

		public static Object[] FindObjectsOfType(Type type) {
			Component[] found = Engine.Components().Where(c => type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy).ToArray();
			Array array = Array.CreateInstance(type, found.Length);
			Array.Copy(found, array, found.Length);
			return (Object[])array;
		}

		public static T FindObjectOfType<T>() where T : Object {
			return (T)FindObjectsOfType(typeof(T)).FirstOrDefault();
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject source = Owner(original);
			GameObject copy = source.Clone(null);
			copy.transform.position = position;
			return original is Component ? copy.components[source.components.IndexOf((Component)original)] : copy;
		}

		/// <summary>
		/// Destruction happens at once here, whereas Unity destroys the object at the end of the
		/// current frame.
		/// </summary>
		public static void Destroy(Object obj) {
			if (!obj) return;
			if (obj is GameObject go) {
				foreach (Transform child in go.transform.children) Destroy(child.gameObject);
				Engine.objects.Remove(go);
			} else {
				((Component)obj).gameObject.components.Remove((Component)obj);
			}
			obj.destroyed = true;
		}

		public static void DontDestroyOnLoad(Object obj) { Owner(obj).kept = true; }

		static GameObject Owner(Object obj) { return obj as GameObject ?? ((Component)obj).gameObject; }

		internal Object Copy() { return (Object)MemberwiseClone(); }
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool kept;
		public Transform transform { get; private set; }
		public bool activeSelf { get; private set; } = true;
		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return activeSelf && alive && (!transform.parent || transform.parent.gameObject.activeInHierarchy); } }

		public GameObject(string name) {
			this.name = name;
			// Every object gets a RectTransform here; Unity gives a new GameObject a plain
			// Transform.
			transform = AddComponent<RectTransform>();
			Engine.objects.Add(this);
		}

		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component, new() { return Add(new T()); }

		T Add<T>(T component) where T : Component {
			component.gameObject = this;
			components.Add(component);
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour != null) {
				behaviour.started = false;
				Engine.toAwake.Add(behaviour);
			}
			return component;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public void SendMessage(string methodName, object value = null) {
			// A method that no behaviour has is skipped silently here; with Unity's default
			// options a receiver is required and an error is logged.
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray()) Engine.Send(behaviour, methodName, value);
		}

		public static GameObject Find(string path) {
			string[] names = path.Split('/');
			return Engine.objects.FirstOrDefault(go => go.activeInHierarchy && Matches(go.transform, names, names.Length - 1));
		}

		static bool Matches(Transform t, string[] names, int i) {
			return i < 0 || t && t.name == names[i] && Matches(t.parent, names, i - 1);
		}

		// A copy of this object with its components and children, as Instantiate makes it.
		internal GameObject Clone(Transform parent) {
			GameObject copy = new GameObject(name) { activeSelf = activeSelf };
			copy.components.Clear();
			foreach (Component component in components) copy.Add((Component)component.Copy());
			copy.transform = (Transform)copy.components[0];
			copy.transform.children = new List<Transform>();
			copy.transform.SetParent(parent, false);
			foreach (Transform child in transform.children) if (child) child.gameObject.Clone(copy.transform);
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		internal override bool alive { get { return !destroyed && gameObject.alive; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void StartCoroutine(string methodName, object value) {
			IEnumerator routine = (IEnumerator)GetType().GetMethod(methodName, Engine.Methods).Invoke(this, new[] { value });
			if (routine.MoveNext()) Engine.coroutines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(this, routine));
		}
	}

	public class Transform : Component {
		// The world position as stored: no hierarchy maths.
		public Vector3 position;
		public Transform parent { get; private set; }
		internal List<Transform> children = new List<Transform>();

		/// <summary>
		/// The flag is ignored and the stored position never changes; Unity keeps the local
		/// position instead when the flag is false.
		/// </summary>
		public void SetParent(Transform newParent, bool worldPositionStays) {
			if (parent) parent.children.Remove(this);
			parent = newParent;
			if (newParent) newParent.children.Add(this);
		}

		public Transform FindChild(string childName) { return children.FirstOrDefault(c => c && c.name == childName); }
	}

	public class RectTransform : Transform {
		public Vector2 anchoredPosition;
	}
}
