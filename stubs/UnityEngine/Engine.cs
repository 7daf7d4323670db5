// Stand-in for the Unity engine (UnityEngine.dll), which can't be had here: the object tree, the
// script messages (Awake, OnEnable, Start, Update, OnDisable), SendMessage and coroutines, with no
// rendering. Engine.Tick is the host's part: it steps frames of Time.deltaTime.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		// The object is taken out of the scene: deactivated and detached.
		public static void Destroy (Object obj)
		{
			GameObject go = obj as GameObject;
			// A component passed here is left in place, unlike Unity, which removes it; nothing is
			// sent OnDestroy either, whereas Unity calls OnDestroy and removes the object at the
			// end of the frame.
			if (go == null)
				return;
			go.SetActive (false);
			go.transform.parent = null;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		bool active = true;
		public Transform transform { get; private set; }

		public GameObject (string name = "New Game Object")
		{
			this.name = name;
			transform = AddComponent<Transform> ();
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Renderer renderer { get { return GetComponent<Renderer> (); } }
		public Animation animation { get { return GetComponent<Animation> (); } }

		public T GetComponent<T> () where T : Component
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponents<T> () where T : Component
		{
			return components.OfType<T> ().ToArray ();
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			Behaviour b = c as Behaviour;
			if (b != null && activeInHierarchy)
				Engine.Activate (new List<Behaviour> { b });
			return c;
		}

		public void SetActive (bool value)
		{
			if (active == value)
				return;
			bool before = activeInHierarchy;
			active = value;
			if (before == activeInHierarchy)
				return;
			List<Behaviour> list = new List<Behaviour> ();
			Collect (list);
			if (value)
				Engine.Activate (list);
			else
				Engine.Deactivate (list);
		}

		void Collect (List<Behaviour> list)
		{
			list.AddRange (components.OfType<Behaviour> ());
			foreach (Transform child in transform.children)
				if (child.gameObject.active)
					child.gameObject.Collect (list);
		}

		// Calls the method of that name on every component; one that returns IEnumerator runs as a coroutine.
		// As in Unity, an inactive object gets no message.
		public void SendMessage (string methodName, object value = null)
		{
			if (!activeInHierarchy)
				return;
			bool found = false;
			foreach (Component c in components.ToArray ()) {
				MethodInfo m = Engine.Find (c.GetType (), methodName, value == null ? 0 : 1);
				if (m == null)
					continue;
				found = true;
				IEnumerator routine = Engine.Invoke (c, m, value) as IEnumerator;
				if (routine != null)
					((MonoBehaviour)c).StartCoroutine (routine);
			}
			if (!found)
				Debug.LogError ("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Animation animation { get { return gameObject.animation; } }

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class Behaviour : Component
	{
		bool on = true;
		internal bool awoken, started;

		public bool enabled {
			get { return on; }
			set {
				if (on == value)
					return;
				on = value;
				if (gameObject.activeInHierarchy)
					Engine.Call (this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// Returns nothing here, unlike Unity, which returns a Coroutine handle that StopCoroutine
		/// can take.
		/// </summary>
		public void StartCoroutine (IEnumerator routine)
		{
			Engine.Run (this, routine);
		}

		public void StartCoroutine (string methodName, object value = null)
		{
			MethodInfo m = Engine.Find (GetType (), methodName, value == null ? 0 : 1);
			StartCoroutine ((IEnumerator)Engine.Invoke (this, m, value));
		}

		// The scripts schedule no Invoke, so there is nothing to cancel.
		public void CancelInvoke ()
		{
		}
	}

	public static class Engine
	{
		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
			public float wake;
		}

		static List<Behaviour> behaviours = new List<Behaviour> ();
		static List<Routine> routines = new List<Routine> ();
		static int frame;

		// Forgets the scene that was loaded before.
		public static void Reset ()
		{
			behaviours.Clear ();
			routines.Clear ();
		}

		// Runs frames of Time.deltaTime for that many seconds of game time (one frame at least).
		public static void Tick (float seconds)
		{
			for (int n = Math.Max (1, (int)Math.Round (seconds / Time.deltaTime)); n > 0; n--) {
				frame++;
				Time.time += Time.deltaTime;
				foreach (Behaviour b in behaviours.ToArray ())
					if (Live (b) && !b.started) {
						b.started = true;
						Call (b, "Start");
					}
				foreach (Behaviour b in behaviours.ToArray ())
					if (Live (b) && b.started)
						Call (b, "Update");
				foreach (Routine r in routines.ToArray ())
					if (r.frame < frame && Time.time >= r.wake - 0.0001f && routines.Contains (r))
						Step (r);
			}
		}

		static bool Live (Behaviour b)
		{
			return b.enabled && b.gameObject.activeInHierarchy;
		}

		internal static void Activate (List<Behaviour> list)
		{
			foreach (Behaviour b in list)
				if (!b.awoken) {
					b.awoken = true;
					behaviours.Add (b);
					Call (b, "Awake");
				}
			foreach (Behaviour b in list)
				if (b.enabled)
					Call (b, "OnEnable");
		}

		internal static void Deactivate (List<Behaviour> list)
		{
			foreach (Behaviour b in list)
				if (b.enabled && b.awoken)
					Call (b, "OnDisable");
			routines.RemoveAll (r => list.Contains (r.owner));
		}

		internal static void Run (MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body };
			routines.Add (r);
			Step (r);
		}

		static void Step (Routine r)
		{
			try {
				if (r.body.MoveNext ()) {
					// Any yielded value other than WaitForSeconds, a yielded Coroutine included,
					// only waits for the next frame here, while Unity waits for a yielded
					// coroutine to finish.
					WaitForSeconds wait = r.body.Current as WaitForSeconds;
					r.frame = frame;
					r.wake = Time.time + (wait == null ? 0f : wait.seconds);
					return;
				}
			} catch (Exception e) {
				Debug.LogError (e);
			}
			routines.Remove (r);
		}

		internal static void Call (Behaviour b, string methodName)
		{
			MethodInfo m = Find (b.GetType (), methodName, 0);
			if (m != null)
				Invoke (b, m, null);
		}

		// The method of that name on the type or its bases, of any access, preferring that parameter count.
		internal static MethodInfo Find (Type type, string methodName, int parameters)
		{
			MethodInfo any = null;
			for (Type t = type; t != null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == methodName && m.GetParameters ().Length <= 1) {
						if (m.GetParameters ().Length == parameters)
							return m;
						any = any ?? m;
					}
			return any;
		}

		// Calls the method with the value converted to its parameter's type; an exception is logged, as Unity does.
		internal static object Invoke (object target, MethodInfo m, object value)
		{
			ParameterInfo[] ps = m.GetParameters ();
			object[] args = ps.Length == 0 ? null : new object[] { value == null || ps [0].ParameterType.IsInstanceOfType (value) ? value : Convert.ChangeType (value, ps [0].ParameterType) };
			try {
				return m.Invoke (target, args);
			} catch (TargetInvocationException e) {
				Debug.LogError (e.InnerException);
				return null;
			}
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3 (1f, 1f, 1f);
		public Quaternion localRotation;

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null)
					parentTransform.children.Remove (this);
				parentTransform = value;
				if (value != null)
					value.children.Add (this);
			}
		}

		public Vector3 position {
			// Adds only the parent's position and ignores its rotation and scale, unlike Unity,
			// which applies the parent's whole transform.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index)
		{
			return children [index];
		}

		// A child by name, or by a path of names split by '/'.
		public Transform Find (string path)
		{
			Transform t = this;
			foreach (string part in path.Split ('/')) {
				t = t.children.FirstOrDefault (c => c.gameObject.name == part);
				if (t == null)
					return null;
			}
			return t;
		}

		public Transform FindChild (string path)
		{
			return Find (path);
		}
	}
}
