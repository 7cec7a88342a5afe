// Stand-in for the Unity engine, which is not rebuilt here: game objects, components, messages,
// frames, coroutines and scenes, with only the members the game's scripts call, and Host, the
// host's part that boots a run, runs its frames and holds its keys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;
	}

	public class GameObject : Object {
		readonly List<Component> components = new List<Component> ();
		public Transform transform;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Host.roots.Add (this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public T AddComponent<T> () where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : class => components.OfType<T> ().FirstOrDefault ();

		public T[] GetComponents<T> () where T : class => components.OfType<T> ().ToArray ();

		public bool CompareTag (string tag) => this.tag == tag;

		/// <summary>
		/// The objects that become active or inactive in hierarchy get Awake (the first time) and
		/// OnEnable, or OnDisable; a scene's builder sends none.
		/// </summary>
		public void SetActive (bool value) {
			if (activeSelf == value) return;
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was == activeInHierarchy || Host.building) return;
			foreach (GameObject go in Host.Lit (this).ToList ()) {
				if (value) Host.Wake (go);
				else Host.Sleep (go);
			}
		}

		public void SendMessage (string methodName, params object[] args) {
			if (!Host.Message (this, methodName, args)) Console.WriteLine ("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find (string name) => Host.Live.FirstOrDefault (go => go.name == name);
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		internal bool awoken, started;
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () where T : class => gameObject.GetComponent<T> ();
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public void StartCoroutine (IEnumerator routine) => Host.Run (routine);
		public static void print (object message) => Console.WriteLine (message);
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation;
		public Transform parent { get; private set; }
		readonly List<Transform> children = new List<Transform> ();
		public int childCount => children.Count;
		public Transform GetChild (int index) => children [index];

		public void SetParent (Transform p) {
			if (parent != null) parent.children.Remove (this);
			else Host.roots.Remove (gameObject);
			parent = p;
			if (p != null) p.children.Add (this);
			else Host.roots.Add (gameObject);
		}

		public void Rotate (float x, float y, float z) {
			Vector3 e = rotation.eulerAngles;
			rotation = Quaternion.Euler ((e.x + x) % 360, (e.y + y) % 360, (e.z + z) % 360);
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds (float seconds) => this.seconds = seconds;
	}

	public class AsyncOperation {
		public bool allowSceneActivation = true;
		public bool isDone { get; internal set; }
		internal int level;
	}

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
	}

	public enum KeyCode { Escape }

	public static class Input {
		public static Vector3 acceleration;
		public static bool GetKeyDown (KeyCode key) => Host.down == key;
	}

	public static class Application {
		public static int loadedLevel => Host.level;
		public static void LoadLevel (int index) => Host.next = index;
		public static AsyncOperation LoadLevelAsync (int index) => Host.pending = new AsyncOperation { level = index };
		public static void OpenURL (string url) => Console.WriteLine ("open url " + url);

		public static void Quit () {
			Console.WriteLine ("quit");
			Host.quit = true;
		}
	}

	/// <summary>
	/// The host's part: a run's scenes, frames and held keys. A frame is 1/60 s unscaled.
	/// </summary>
	public static class Host {
		public static readonly List<GameObject> roots = new List<GameObject> ();
		public static bool quit;
		internal static int level, next = -1, frames;
		internal static AsyncOperation pending;
		internal static KeyCode? down;
		internal static bool building;
		static KeyCode? hold, last;
		static double time;
		static Action[] scenes;
		static readonly List<Routine> routines = new List<Routine> ();

		class Routine {
			public IEnumerator body;
			public Func<bool> ready;
		}

		/// <summary>
		/// A new run: time back to 0, timeScale 1, PlayerPrefs empty, the listener at volume 1 and
		/// playing, then scene 0.
		/// </summary>
		public static void Boot (params Action[] builders) {
			roots.Clear ();
			routines.Clear ();
			scenes = builders;
			time = 0;
			Time.timeScale = 1;
			PlayerPrefs.ints.Clear ();
			AudioListener.volume = 1;
			AudioListener.pause = false;
			quit = false;
			hold = last = null;
			Load (0);
		}

		public static void Hold (KeyCode key) => hold = key;

		public static void Frame () {
			frames++;
			down = hold == last ? null : hold;
			last = hold;
			hold = null;
			Time.deltaTime = Time.timeScale / 60f;
			time += Time.deltaTime;
			if (next >= 0) Load (next);
			else if (pending != null && pending.allowSceneActivation) {
				pending.isDone = true;
				Load (pending.level);
			}
			foreach (Component c in Live.SelectMany (go => go.GetComponents<Component> ()).ToList ())
				if (!c.started && On (c) && c.gameObject.activeInHierarchy) {
					c.started = true;
					Send (c, "Start");
				}
			foreach (Component c in Live.SelectMany (go => go.GetComponents<Component> ()).ToList ())
				if (c.started && On (c) && c.gameObject.activeInHierarchy) Send (c, "Update");
			foreach (Routine r in routines.ToList ()) if (routines.Contains (r) && r.ready ()) Step (r);
			down = null;
		}

		/// <summary>
		/// Finds the message by name on each component of the object, private ones too, and runs it;
		/// one that returns IEnumerator runs as a coroutine. False when no component has it.
		/// </summary>
		public static bool Message (GameObject go, string message, params object[] args) {
			bool any = false;
			foreach (Component c in go.GetComponents<Component> ()) any |= Send (c, message, args);
			return any;
		}

		internal static IEnumerable<GameObject> Live => roots.Where (go => go.activeSelf).SelectMany (Lit);

		internal static IEnumerable<GameObject> Lit (GameObject go) {
			yield return go;
			for (int i = 0; i < go.transform.childCount; i++) {
				GameObject child = go.transform.GetChild (i).gameObject;
				if (child.activeSelf) foreach (GameObject lit in Lit (child)) yield return lit;
			}
		}

		internal static bool On (Component c) => !(c is Behaviour b) || b.enabled;

		internal static void Wake (GameObject go) {
			foreach (Component c in go.GetComponents<Component> ()) {
				if (!c.awoken) {
					c.awoken = true;
					Send (c, "Awake");
				}
				if (On (c)) Send (c, "OnEnable");
			}
		}

		internal static void Sleep (GameObject go) {
			foreach (Component c in go.GetComponents<Component> ()) if (On (c)) Send (c, "OnDisable");
		}

		internal static bool Send (Component c, string message, params object[] args) {
			MethodInfo method = c.GetType ().GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault (m => m.Name == message && m.GetParameters ().Length <= args.Length);
			if (method == null) return false;
			try {
				if (method.Invoke (c, args.Take (method.GetParameters ().Length).ToArray ()) is IEnumerator routine) Run (routine);
			} catch (Exception e) {
				Report (e is TargetInvocationException ? e.InnerException : e);
			}
			return true;
		}

		internal static void Run (IEnumerator body) {
			Routine r = new Routine { body = body };
			routines.Add (r);
			Step (r);
		}

		/// <summary>
		/// Runs the coroutine to its next yield: null waits a frame, WaitForSeconds that much scaled
		/// time, an AsyncOperation until it is done.
		/// </summary>
		static void Step (Routine r) {
			bool more;
			try {
				more = r.body.MoveNext ();
			} catch (Exception e) {
				Report (e);
				more = false;
			}
			if (!more) {
				routines.Remove (r);
				return;
			}
			int frame = frames;
			double at = time + (r.body.Current is WaitForSeconds wait ? wait.seconds : 0) - 1e-6;
			if (r.body.Current is AsyncOperation op) r.ready = () => op.isDone;
			else if (r.body.Current is WaitForSeconds) r.ready = () => time >= at;
			else r.ready = () => frames > frame;
		}

		static void Report (Exception e) => Console.WriteLine (e.GetType ().Name + ": " + e.Message);

		/// <summary>
		/// The old scene's objects get OnDisable and are gone with their coroutines; the builder makes
		/// the new ones, which then get Awake and OnEnable.
		/// </summary>
		static void Load (int index) {
			foreach (GameObject go in Live.ToList ()) Sleep (go);
			roots.Clear ();
			routines.Clear ();
			next = -1;
			pending = null;
			level = index;
			building = true;
			scenes [index] ();
			building = false;
			foreach (GameObject go in Live.ToList ()) Wake (go);
			Console.WriteLine ("scene " + index + " loaded");
		}
	}
}
