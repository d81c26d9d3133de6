// Stand-in for Unity's engine core (UnityEngine): objects, game objects, components and transforms.
// Frames, scenes, messages and copies are run by EngineHost (Engine.cs).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string _name = "";
		public HideFlags hideFlags;
		internal bool destroyed;

		public string name {
			get { return this is Component ? ((Component)this).gameObject.name : _name; }
			set { if (this is Component) ((Component)this).gameObject.name = value; else _name = value; }
		}

		// A destroyed object compares equal to null, as in Unity.
		static bool Same (Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals (a, b);
		}

		public static bool operator == (Object a, Object b) { return Same (a, b); }
		public static bool operator != (Object a, Object b) { return !Same (a, b); }
		public static implicit operator bool (Object o) { return !Same (o, null); }
		public override string ToString () { return name + " (" + GetType ().Name + ")"; }

		public static Object Instantiate (Object original) { return EngineHost.Copy ((GameObject)original); }

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = EngineHost.Copy ((GameObject)original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy (Object obj) { EngineHost.destroyQueue.Add (obj); }
		public static void DestroyImmediate (Object obj) { EngineHost.Kill (obj); }
		public static void DontDestroyOnLoad (Object obj) { (obj is Component ? ((Component)obj).gameObject : (GameObject)obj).kept = true; }
	}

	public sealed class GameObject : Object
	{
		public int layer;
		public string tag = "Untagged";
		internal bool active = true, asset, kept;
		internal readonly List<Component> components = new List<Component> ();
		public Transform transform { get; private set; }

		public GameObject () : this ("New Game Object") { }

		public GameObject (string name)
		{
			this.name = name;
			asset = EngineHost.assetMode;
			transform = (Transform)Attach (new Transform ());
			if (!asset)
				EngineHost.objects.Add (this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>Components not yet awoken get Awake when the object becomes active.</summary>
		public void SetActive (bool value)
		{
			active = value;
			if (value)
				EngineHost.Wake (this);
		}

		Component Attach (Component c)
		{
			c.go = this;
			components.Add (c);
			return c;
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof(T)); }

		/// <summary>Adds what RequireComponent asks for first; on an active object Awake runs at once.</summary>
		public Component AddComponent (Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes (typeof(RequireComponent), true))
				if (GetComponent (r.type) == null)
					AddComponent (r.type);
			Component c = Attach ((Component)Activator.CreateInstance (type, true));
			EngineHost.FillSerialized (c);
			if (!asset && !EngineHost.building && activeInHierarchy)
				EngineHost.Awake (c);
			return c;
		}

		public Component GetComponent (Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType (c) && !c.destroyed)
					return c;
			return null;
		}

		public T GetComponent<T> () { return (T)(object)GetComponent (typeof(T)); }

		public T GetComponentInChildren<T> ()
		{
			T[] all = GetComponentsInChildren<T> ();
			return all.Length > 0 ? all [0] : default(T);
		}

		/// <summary>Active objects only, this one first, then its children in order.</summary>
		public T[] GetComponentsInChildren<T> ()
		{
			List<T> found = new List<T> ();
			Collect (this, found);
			return found.ToArray ();
		}

		static void Collect<T> (GameObject go, List<T> found)
		{
			if (!go.activeInHierarchy)
				return;
			foreach (Component c in go.components)
				if (c is T && !c.destroyed)
					found.Add ((T)(object)c);
			foreach (Transform child in go.transform.children.ToArray ())
				Collect (child.gameObject, found);
		}

		public T GetComponentInParent<T> ()
		{
			for (Transform t = transform; t != null; t = t.parent) {
				T c = t.gameObject.GetComponent<T> ();
				if (c != null)
					return c;
			}
			return default(T);
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken, started;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public T GetComponent<T> () { return go.GetComponent<T> (); }
		public T GetComponentInChildren<T> () { return go.GetComponentInChildren<T> (); }
		public T[] GetComponentsInChildren<T> () { return go.GetComponentsInChildren<T> (); }
		public T GetComponentInParent<T> () { return go.GetComponentInParent<T> (); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>Runs at once up to the first yield; the rest is stepped by EngineHost each frame.</summary>
		public Coroutine StartCoroutine (IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = this, routine = routine };
			EngineHost.Step (c);
			return c;
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int resumeFrame;
		internal double resumeTime;
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component, IEnumerable
	{
		Vector3 lp, ls = Vector3.one;
		Quaternion lr = Quaternion.identity;
		Transform p;
		internal readonly List<Transform> children = new List<Transform> ();

		/// <summary>Setting the parent keeps the world pose.</summary>
		public Transform parent {
			get { return p; }
			set {
				Vector3 wp = position, sc = lossyScale;
				Quaternion wr = rotation;
				if (p != null)
					p.children.Remove (this);
				p = value;
				if (p != null)
					p.children.Add (this);
				position = wp;
				rotation = wr;
				localScale = p == null ? sc : new Vector3 (sc.x / p.lossyScale.x, sc.y / p.lossyScale.y, sc.z / p.lossyScale.z);
			}
		}

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { lr = Quaternion.Euler (value); } }
		public Vector3 lossyScale { get { return p == null ? ls : Vector3.Scale (p.lossyScale, ls); } }
		public Vector3 position { get { return p == null ? lp : p.TransformPoint (lp); } set { lp = p == null ? value : p.InverseTransformPoint (value); } }
		public Quaternion rotation { get { return p == null ? lr : p.rotation * lr; } set { lr = p == null ? value : Quaternion.Inverse (p.rotation) * value; } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler (value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children [index]; }
		public IEnumerator GetEnumerator () { return children.ToArray ().GetEnumerator (); }

		public Vector3 TransformPoint (Vector3 v) { return position + rotation * Vector3.Scale (lossyScale, v); }

		public Vector3 InverseTransformPoint (Vector3 v)
		{
			Vector3 local = Quaternion.Inverse (rotation) * (v - position), s = lossyScale;
			return new Vector3 (local.x / s.x, local.y / s.y, local.z / s.z);
		}

		public void LookAt (Transform target) { LookAt (target.position); }
		public void LookAt (Vector3 worldPosition) { rotation = Quaternion.LookRotation (worldPosition - position); }
		public void Rotate (float x, float y, float z) { lr = lr * Quaternion.Euler (x, y, z); }

		/// <summary>A direct child by name.</summary>
		public Transform Find (string name)
		{
			return children.Find (c => c.name == name);
		}
	}

	[AttributeUsage (AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage (AttributeTargets.Field | AttributeTargets.Property)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage (AttributeTargets.Method)]
	public sealed class ContextMenu : Attribute
	{
		public ContextMenu (string name) { }
	}

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type type;
		public RequireComponent (Type type) { this.type = type; }
	}

	public enum HideFlags { None = 0, HideAndDontSave = 61 }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, Android = 11 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum KeyCode { None = 0, Escape = 27, Space = 32, A = 97, D = 100, LeftShift = 304 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}
}
