// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): only what the scripts in src/ call, plus what a host needs to build a
// scene. Nothing is rendered. Engine.Frame runs the messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine {

	public class Object {
		internal bool destroyed;

		public static implicit operator bool (Object obj) {
			return !ReferenceEquals(obj, null) && !obj.destroyed;
		}

		/// <summary>
		/// Copies a GameObject with its components and their field values; the copy wakes up when
		/// it is active.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(false);
			foreach (Component c in source.components) {
				Component clone = (Component)c.MemberwiseClone();
				clone.gameObject = copy;
				if (clone is Transform t) {
					t.Reset();
					copy.transform = t;
				}
				if (clone is MonoBehaviour b) b.Reset();
				copy.components.Add(clone);
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.SetActive(source.activeSelf);
			return copy;
		}

		/// <summary>
		/// At once: a component leaves its object, an object leaves the scene; scripts that woke
		/// get OnDestroy.
		/// </summary>
		public static void Destroy (Object obj) {
			if (!obj) return;
			obj.destroyed = true;
			if (obj is Component c) {
				c.gameObject.components.Remove(c);
				if (c is MonoBehaviour b && b.awake) b.Send("OnDestroy");
			} else if (obj is GameObject go) {
				Engine.scene.Remove(go);
				foreach (Component part in go.components) {
					part.destroyed = true;
					if (part is MonoBehaviour b && b.awake) b.Send("OnDestroy");
				}
			}
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		bool active = true;
		public Transform transform;

		public GameObject () : this(true) {
		}

		internal GameObject (bool withTransform) {
			if (withTransform) transform = AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public bool activeSelf {
			get { return active; }
		}

		/// <summary>
		/// Activating wakes the components that have not woken yet, in the order they were added.
		/// </summary>
		public void SetActive (bool value) {
			active = value;
			if (!value) return;
			foreach (Component c in components.ToArray()) {
				if (c is MonoBehaviour b) b.Wake();
			}
		}

		public T AddComponent<T> () where T : Component {
			return (T)AddComponent(typeof(T));
		}

		/// <summary>
		/// Adds the components named by RequireComponent first.
		/// </summary>
		public Component AddComponent (Type type) {
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				if (GetComponent(r.type) == null) AddComponent(r.type);
			}
			Screen.constructing = true;
			Component c;
			try {
				c = (Component)Activator.CreateInstance(type);
			} finally {
				Screen.constructing = false;
			}
			c.gameObject = this;
			components.Add(c);
			if (active && c is MonoBehaviour b) b.Wake();
			return c;
		}

		public Component GetComponent (Type type) {
			foreach (Component c in components) {
				if (type.IsInstanceOfType(c)) return c;
			}
			return null;
		}

		public T GetComponent<T> () {
			return (T)(object)GetComponent(typeof(T));
		}

		/// <summary>
		/// The object itself first, then its children, depth first; inactive objects are skipped
		/// unless asked for.
		/// </summary>
		public T GetComponentInChildren<T> (bool includeInactive = false) {
			if (!active && !includeInactive) return default(T);
			T found = GetComponent<T>();
			if (found != null) return found;
			foreach (Transform child in transform.children) {
				found = child.gameObject.GetComponentInChildren<T>(includeInactive);
				if (found != null) return found;
			}
			return default(T);
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T> () {
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T> (bool includeInactive = false) {
			return gameObject.GetComponentInChildren<T>(includeInactive);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	/// <summary>
	/// Runs its script's messages (Awake, Start, FixedUpdate, Update, OnGUI) by name, private
	/// ones too, and its coroutines.
	/// </summary>
	public class MonoBehaviour : Behaviour {
		static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		internal bool awake;
		internal bool started;
		List<Routine> routines = new List<Routine>();

		class Routine {
			public IEnumerator body;
			public float wait;
		}

		internal void Reset () {
			awake = false;
			started = false;
			routines = new List<Routine>();
		}

		internal void Wake () {
			if (awake) return;
			awake = true;
			Send("Awake");
		}

		internal void Send (string message) {
			MethodInfo method;
			if (!messages.TryGetValue((GetType(), message), out method)) {
				method = GetType().GetMethod(message, Any, null, Type.EmptyTypes, null);
				messages[(GetType(), message)] = method;
			}
			if (method == null) return;
			try {
				method.Invoke(this, null);
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		public void StartCoroutine (string methodName) {
			StartCoroutine((IEnumerator)GetType().GetMethod(methodName, Any).Invoke(this, null));
		}

		/// <summary>
		/// Runs the routine up to its first yield at once, as the engine does.
		/// </summary>
		public void StartCoroutine (IEnumerator routine) {
			Routine r = new Routine { body = routine };
			if (Step(r)) routines.Add(r);
		}

		static bool Step (Routine r) {
			if (!r.body.MoveNext()) return false;
			WaitForSeconds w = r.body.Current as WaitForSeconds;
			r.wait = w != null ? w.seconds : 0f;
			return true;
		}

		/// <summary>
		/// `yield return null` resumes on the next frame, WaitForSeconds once that much scaled
		/// time has passed.
		/// </summary>
		internal void RunCoroutines () {
			foreach (Routine r in routines.ToArray()) {
				r.wait -= Time.deltaTime;
				if (r.wait <= 0f && !Step(r)) routines.Remove(r);
			}
		}
	}

	/// <summary>
	/// World position = parent's position + parent's scale x local position.
	/// </summary>
	public class Transform : Component {
		Transform mParent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;

		internal void Reset () {
			mParent = null;
			children = new List<Transform>();
		}

		public Transform parent {
			get { return mParent; }
			set {
				if (mParent != null) mParent.children.Remove(this);
				mParent = value;
				if (value != null) value.children.Add(this);
			}
		}

		public Vector3 position {
			get {
				if (mParent == null) return localPosition;
				Vector3 p = mParent.position, s = mParent.localScale;
				return new Vector3(p.x + s.x * localPosition.x, p.y + s.y * localPosition.y, p.z + s.z * localPosition.z);
			}
			set {
				if (mParent == null) {
					localPosition = value;
					return;
				}
				Vector3 p = mParent.position, s = mParent.localScale;
				localPosition = new Vector3((value.x - p.x) / s.x, (value.y - p.y) / s.y, (value.z - p.z) / s.z);
			}
		}
	}
}
