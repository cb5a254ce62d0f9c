// Stand-in for the Unity engine's objects (Object, GameObject, Component, Transform,
// MonoBehaviour): only what the game's scripts and the start call, with no renderer.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		static bool alive (Object o)
		{
			return (object)o != null && !o.destroyed;
		}

		public static bool operator == (Object a, Object b)
		{
			return alive (a) ? (object)a == b : !alive (b);
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool (Object o)
		{
			return alive (o);
		}

		internal Object copy ()
		{
			return (Object)MemberwiseClone ();
		}

		// Calls a script's method by name, public or not, as the engine does.
		internal static void call (Component c, string method, object value = null)
		{
			MethodInfo wkMethod = c.GetType ().GetMethod (method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (wkMethod != null) {
				wkMethod.Invoke (c, wkMethod.GetParameters ().Length == 0 ? null : new object[] { value });
			}
		}

		public static Object Instantiate (Object original)
		{
			return Instantiate (original, ((GameObject)original).transform.position, Quaternion.identity);
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject wkCopy = ((GameObject)original).copy (null);
			wkCopy.name += "(Clone)";
			wkCopy.transform.position = position;
			wkCopy.awake ();
			return wkCopy;
		}

		public static void Destroy (Object obj)
		{
			GameObject wkObject = (GameObject)obj;
			// The object and its components are marked destroyed at once, so == null holds
			// immediately, whereas Unity destroys at the end of the frame. Only GameObjects are
			// accepted here; Unity also takes components.
			wkObject.destroyed = true;
			foreach (Component c in wkObject.components) {
				c.destroyed = true;
			}
			foreach (Transform t in wkObject.transform.children) {
				Destroy (t.gameObject);
			}
		}

		public static void DontDestroyOnLoad (Object obj)
		{
			((GameObject)obj).kept = true;
		}

		public static T FindObjectOfType<T> () where T : Component
		{
			GameObject wkObject = GameObject.all.Find (g => g.live && g.GetComponent<T> () != null);
			return wkObject == null ? null : wkObject.GetComponent<T> ();
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject> ();
		internal List<Component> components = new List<Component> ();
		internal bool kept;
		// Set by the host on a prefab: it and its children stay outside the scene.
		public bool prefab;
		public string tag = "Untagged";
		public Transform transform;
		bool active = true;

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add (transform);
			all.Add (this);
		}

		internal bool live {
			get { return active && !destroyed && ((object)transform.parent == null ? !prefab : transform.parent.gameObject.live); }
		}

		public void SetActive (bool value)
		{
			active = value;
		}

		public T GetComponent<T> () where T : Component
		{
			return (T)components.Find (c => c is T);
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T wkComponent = new T ();
			wkComponent.gameObject = this;
			components.Add (wkComponent);
			if (live) {
				call (wkComponent, "Awake");
			}
			return wkComponent;
		}

		public static GameObject Find (string name)
		{
			return all.Find (g => g.live && g.name == name);
		}

		public static GameObject FindWithTag (string tag)
		{
			return all.Find (g => g.live && g.tag == tag);
		}

		public void SendMessage (string methodName, object value = null)
		{
			// An unknown method name is silently ignored here, whereas Unity's default SendMessage
			// logs an error when nothing receives it.
			foreach (Component c in components.ToArray ()) {
				if (c is MonoBehaviour && live) {
					call (c, methodName, value);
				}
			}
		}

		internal GameObject copy (Transform parent)
		{
			GameObject wkCopy = (GameObject)copy ();
			wkCopy.prefab = false;
			wkCopy.kept = false;
			wkCopy.components = components.ConvertAll (c => (Component)c.copy ());
			wkCopy.components.ForEach (c => c.gameObject = wkCopy);
			wkCopy.transform = (Transform)wkCopy.components [0];
			wkCopy.transform.children = new List<Transform> ();
			wkCopy.transform.mParent = parent;
			if (parent != null) {
				parent.children.Add (wkCopy.transform);
			}
			all.Add (wkCopy);
			foreach (Transform t in transform.children) {
				t.gameObject.copy (wkCopy.transform);
			}
			return wkCopy;
		}

		internal void awake ()
		{
			foreach (Component c in components.ToArray ()) {
				if (live) {
					call (c, "Awake");
				}
			}
			foreach (Transform t in transform.children.ToArray ()) {
				t.gameObject.awake ();
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public AudioSource audio {
			get { return GetComponent<AudioSource> (); }
		}

		public Rigidbody2D rigidbody2D {
			get { return GetComponent<Rigidbody2D> (); }
		}

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
	}

	// Positions are world positions; a child keeps its offset from its parent.
	public class Transform : Component, IEnumerable
	{
		internal Transform mParent;
		internal List<Transform> children = new List<Transform> ();
		Vector3 local;
		public Vector3 localScale = new Vector3 (1, 1, 1);

		public Vector3 position {
			// Only the parent's position applies, without Unity's rotation and scale.
			get { return (object)mParent == null ? local : mParent.position + local; }
			set { local = (object)mParent == null ? value : value - mParent.position; }
		}

		public Transform parent {
			get { return mParent; }
			set {
				Vector3 wkPosition = position;
				if ((object)mParent != null) {
					mParent.children.Remove (this);
				}
				mParent = value;
				// A null parent throws here, while Unity accepts null and moves the object to the
				// root.
				value.children.Add (this);
				position = wkPosition;
			}
		}

		public Transform FindChild (string name)
		{
			return children.Find (t => t.gameObject.name == name);
		}

		public IEnumerator GetEnumerator ()
		{
			return children.GetEnumerator ();
		}

		public void Translate (Vector3 translation)
		{
			position = position + translation;
		}
	}
}
