// A plain stand-in for the Unity engine (not the real engine): objects, components and the scene
// graph, with only the members that the scripts in src/ and the example call.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		/// <summary>False when null or destroyed, as in the engine.</summary>
		public static implicit operator bool(Object o) {
			return (object)o != null && !o.destroyed;
		}

		public static void Destroy(Object obj, float t = 0f) {
			Engine.DestroyLater(obj, t);
		}

		/// <summary>Clones a GameObject with its components (children are not cloned); the clone is awake.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.activeSelf = source.activeSelf;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach(Component c in source.components) {
				if(!(c is Transform))
					copy.Attach((Component)c.Clone());
			}
			return copy;
		}

		internal Object Clone() {
			Object copy = (Object)MemberwiseClone();
			if(copy is MonoBehaviour b)
				b.awoken = b.started = false;
			return copy;
		}

		/// <summary>The components of type T on live, active objects.</summary>
		public static T[] FindObjectsOfType<T>() where T : class {
			List<T> found = new List<T>();
			foreach(GameObject g in Engine.objects) {
				if(g.activeInHierarchy)
					found.AddRange(g.GetComponents<T>());
			}
			return found.ToArray();
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf { get; internal set; } = true;
		public Transform transform { get; private set; }

		public GameObject(string name) {
			this.name = name;
			Attach(transform = new Transform());
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy {
			get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>Adds the component; its Awake runs now if the object is active, else when it is activated.</summary>
		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			Attach(c);
			return c;
		}

		internal void Attach(Component c) {
			c.gameObject = this;
			c.name = name;
			components.Add(c);
			if(activeInHierarchy)
				Engine.Awake(c);
		}

		public T GetComponent<T>() where T : class {
			foreach(Component c in components) {
				if(c is T found)
					return found;
			}
			return null;
		}

		internal List<T> GetComponents<T>() where T : class {
			List<T> found = new List<T>();
			foreach(Component c in components) {
				if(c is T t)
					found.Add(t);
			}
			return found;
		}

		/// <summary>The first active object of that name.</summary>
		public static GameObject Find(string name) {
			foreach(GameObject g in Engine.objects) {
				if(g.name == name && g.activeInHierarchy)
					return g;
			}
			return null;
		}

		/// <summary>Activating wakes the components of the object and its children that have not woken yet.</summary>
		public void SetActive(bool value) {
			activeSelf = value;
			foreach(GameObject g in Engine.objects.ToArray()) {
				if(g.activeInHierarchy && g.transform.IsChildOf(transform)) {
					foreach(Component c in g.components.ToArray())
						Engine.Awake(c);
				}
			}
		}

		/// <summary>Calls the named method, with the argument where it takes one, on every script of the object that has it.</summary>
		public void SendMessage(string methodName, object value) {
			foreach(MonoBehaviour b in GetComponents<MonoBehaviour>())
				Engine.Call(b, methodName, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public string tag {
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public T GetComponent<T>() where T : class {
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public void Invoke(string methodName, float time) {
			Engine.InvokeLater(this, methodName, time);
		}
	}

	/// <summary>Position and rotation, kept relative to the parent.</summary>
	public class Transform : Component {
		private Transform parentTransform;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		/// <summary>Setting the parent keeps the world position and rotation.</summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform = value;
				position = p;
				rotation = r;
			}
		}

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 localEulerAngles {
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public Vector3 forward {
			get { return rotation * Vector3.forward; }
		}

		/// <summary>Moves in the object's own space.</summary>
		public void Translate(Vector3 translation) {
			position += rotation * translation;
		}

		/// <summary>Turns by Euler angles in the object's own space.</summary>
		public void Rotate(Vector3 eulerAngles) {
			localRotation = localRotation * Quaternion.Euler(eulerAngles);
		}

		public bool IsChildOf(Transform other) {
			for(Transform t = this; t != null; t = t.parentTransform) {
				if(t == other)
					return true;
			}
			return false;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute {
	}
}
