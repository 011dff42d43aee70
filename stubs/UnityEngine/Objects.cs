// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, ScriptableObject, Transform): a plain version with only the members the game's
// scripts use. Scripts' messages (Awake, Start, Update, ...) are run by Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

#pragma warning disable CS0660, CS0661

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull (Object o) { return ReferenceEquals (o, null) || o.destroyed; }

		// un objeto destruido es igual a null y falso como booleano, como en Unity
		public static bool operator == (Object a, Object b) { return IsNull (a) ? IsNull (b) : !IsNull (b) && ReferenceEquals (a, b); }
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return !IsNull (o); }

		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			// Only a GameObject can be the original here, and a component original throws
			// InvalidCastException. Unity copies that component's GameObject and returns the
			// matching component of the copy.
			GameObject copy = ((GameObject)(Object)original).Clone (null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return (T)(Object)copy;
		}

		public static void Destroy (Object obj, float delay = 0f) { Host.Destroy (obj, delay); }
		public static void DestroyImmediate (Object obj) { Host.DestroyNow (obj); }
		/// <summary>
		/// Here the root of the given object is marked even when the object has a parent. Unity
		/// ignores a non-root object and logs a warning.
		/// </summary>
		public static void DontDestroyOnLoad (Object target) { ((target as Component)?.gameObject ?? (GameObject)target).transform.root.gameObject.keepOnLoad = true; }

		public static T FindObjectOfType<T> () where T : Object { return FindObjectsOfType<T> ().FirstOrDefault (); }

		public static T[] FindObjectsOfType<T> () where T : Object
		{
			return Host.objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components).OfType<T> ().ToArray ();
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool keepOnLoad;
		bool active = true;

		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }

		public GameObject (string name = "New Game Object")
		{
			this.name = name;
			transform = new Transform ();
			Attach (transform);
			Host.objects.Add (this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive (bool value) { active = value; }

		void Attach (Component c)
		{
			c.gameObject = this;
			components.Add (c);
		}

		public T AddComponent<T> () where T : Component, new() { return (T)AddComponent (typeof(T)); }

		public Component AddComponent (Type type)
		{
			// como el editor, añade antes los componentes que pide [RequireComponent]
			foreach (RequireComponent req in type.GetCustomAttributes (typeof(RequireComponent), true)) {
				if (GetComponent (req.type) == null) {
					AddComponent (req.type);
				}
			}
			Component c = (Component)Activator.CreateInstance (type);
			Attach (c);
			if (c is MonoBehaviour mb) {
				// Awake runs at once here even when the GameObject is inactive, while Unity holds
				// Awake back until the object first becomes active.
				Host.Added (mb);
			}
			return c;
		}

		internal Component GetComponent (Type type) { return components.FirstOrDefault (c => type.IsInstanceOfType (c) && !c.destroyed); }
		public T GetComponent<T> () { return (T)(object)GetComponent (typeof(T)); }

		public T GetComponentInChildren<T> ()
		{
			T own = GetComponent<T> ();
			return own != null ? own : transform.children.Select (t => t.gameObject.GetComponentInChildren<T> ()).FirstOrDefault (c => c != null);
		}

		public T GetComponentInParent<T> ()
		{
			T own = GetComponent<T> ();
			return own != null || transform.parent == null ? own : transform.parent.gameObject.GetComponentInParent<T> ();
		}

		public static GameObject Find (string name)
		{
			return Host.objects.FirstOrDefault (g => g.name == name && g.activeInHierarchy);
		}

		public void SendMessage (string methodName, object value = null)
		{
			bool received = false;
			object result;
			foreach (MonoBehaviour mb in components.OfType<MonoBehaviour> ().ToList ()) {
				received |= Host.Call (mb, methodName, value, out result);
			}
			if (!received) {
				Debug.LogError ("SendMessage " + methodName + " has no receiver on " + name);
			}
		}

		// copia el objeto con sus componentes e hijos, como Instantiate
		internal GameObject Clone (Transform parent)
		{
			GameObject copy = new GameObject (parent == null ? name + "(Clone)" : name) { tag = tag, layer = layer, active = active };
			copy.transform.SetParent (parent, false);
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			foreach (Component c in components.Where (c => c != transform)) {
				// MemberwiseClone copies fields as they stand, so a field that points into the
				// original's hierarchy still points there in the copy; Unity redirects such
				// references to the copy's own objects. Awake also runs as each component is
				// attached, before later components and the children exist, where Unity runs it
				// after the whole copy is built.
				Component clone = c.Copy ();
				copy.Attach (clone);
				if (clone is MonoBehaviour mb) {
					Host.Added (mb);
				}
			}
			foreach (Transform child in transform.children.ToList ()) {
				child.gameObject.Clone (copy.transform);
			}
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		internal Component Copy ()
		{
			Component c = (Component)MemberwiseClone ();
			c.destroyed = false;
			return c;
		}

		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
		public T GetComponentInChildren<T> () { return gameObject.GetComponentInChildren<T> (); }
		public T GetComponentInParent<T> () { return gameObject.GetComponentInParent<T> (); }
		public void SendMessage (string methodName, object value = null) { gameObject.SendMessage (methodName, value); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void Invoke (string methodName, float time) { Host.Schedule (this, methodName, time); }
		public void CancelInvoke () { Host.CancelInvokes (this); }
		public void StartCoroutine (IEnumerator routine) { Host.StartCoroutine (this, routine, null); }

		public void StartCoroutine (string methodName, object value = null)
		{
			object routine;
			Host.Call (this, methodName, value, out routine);
			Host.StartCoroutine (this, (IEnumerator)routine, methodName);
		}

		public void StopCoroutine (string methodName) { Host.StopCoroutine (this, methodName); }
	}

	public class ScriptableObject : Object
	{
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform> ();
		Transform parentTransform;

		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent { get { return parentTransform; } set { SetParent (value); } }
		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		// la posición y rotación en el mundo pasan por las del padre, así los hijos le siguen
		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * value; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public void SetParent (Transform newParent, bool worldPositionStays = true)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			parentTransform?.children.Remove (this);
			parentTransform = newParent;
			newParent?.children.Add (this);
			if (worldPositionStays) {
				position = pos;
				rotation = rot;
			}
		}

		public void Rotate (Vector3 eulers) { localRotation = localRotation * Quaternion.Euler (eulers); }
	}
}
