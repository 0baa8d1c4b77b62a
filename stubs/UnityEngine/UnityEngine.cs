// A plain stand-in of the Unity engine, not Unity itself: only the members that src/, the example and
// the tests call, and a frame loop (Player) that runs in simulated time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		internal virtual bool alive => !destroyed;

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator == (Object a, Object b) => ReferenceEquals (a, b) || !(a is { alive: true }) && !(b is { alive: true });
		public static bool operator != (Object a, Object b) => !(a == b);
		public override bool Equals (object other) => this == other as Object;
		public override int GetHashCode () => base.GetHashCode ();

		// A new object at the original's position, with a copy of each component and its field values.
		public static Object Instantiate (Object original)
		{
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject (source.name + "(Clone)");
			copy.transform.position = source.transform.position;
			foreach (Component component in source.components)
			{
				Component clone = (Component)component.MemberwiseClone ();
				clone.gameObject = copy;
				if (clone is MonoBehaviour behaviour)
					behaviour.started = false;
				copy.components.Add (clone);
			}
			return copy;
		}

		public static void Destroy (Object obj)
		{
			GameObject gameObject = (GameObject)obj;
			gameObject.destroyed = true;
			Player.objects.Remove (gameObject);
			Player.routines.RemoveAll (r => ReferenceEquals (r.owner.gameObject, gameObject));
		}

		public static void DontDestroyOnLoad (Object target) => ((GameObject)target).kept = true;

		public static T FindObjectOfType<T> () where T : Object => Player.All<T> ().FirstOrDefault ();
	}

	public class GameObject : Object
	{
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component> ();
		internal bool kept;

		public bool activeSelf { get; private set; } = true;

		// A new object joins the current scene.
		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Player.objects.Add (this);
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		public void SetActive (bool value) => activeSelf = value;
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		internal override bool alive => !gameObject.destroyed;

		public Transform transform => gameObject.transform;

		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		internal object Call (string method) => GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DoNotWrapExceptions)?.Invoke (this, null);

		// A coroutine runs at once up to its first yield.
		public void StartCoroutine (string methodName) => Player.Start (new Routine { owner = this, name = methodName, body = (IEnumerator)Call (methodName) });

		public void StartCoroutine (IEnumerator routine) => Player.Start (new Routine { owner = this, body = routine });

		// Stops those started under that name on this behaviour, the calling one included.
		public void StopCoroutine (string methodName) => Player.routines.RemoveAll (r => ReferenceEquals (r.owner, this) && r.name == methodName);
	}

	class Routine
	{
		public MonoBehaviour owner;
		public string name;
		public IEnumerator body;
		public double until;
	}

	/// <summary>
	/// The part of Unity's player that runs a scene: the frame loop in simulated time (nothing sleeps),
	/// prefabs, and the scene builders that Application.LoadLevel uses.
	/// </summary>
	public static class Player
	{
		public static readonly List<GameObject> objects = new List<GameObject> ();
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		internal static readonly List<Routine> routines = new List<Routine> ();
		static double now;

		internal static IEnumerable<T> All<T> () => objects.SelectMany (o => o.components).OfType<T> ().ToList ();

		// A prefab stays outside the scene: never started, only copied by Instantiate.
		public static void Prefab (GameObject prefab) => objects.Remove (prefab);

		public static void Run (float seconds)
		{
			for (int i = (int)Math.Round (seconds / Time.deltaTime); i > 0; i--)
				Frame ();
		}

		public static void Frame ()
		{
			// Start once on each new behaviour, those that another Start creates included, before any Update.
			for (MonoBehaviour next; (next = All<MonoBehaviour> ().FirstOrDefault (b => !b.started)) != null; )
			{
				next.started = true;
				next.Call ("Start");
			}
			foreach (MonoBehaviour behaviour in All<MonoBehaviour> ())
				if (behaviour != null && behaviour.enabled)
					behaviour.Call ("Update");
			foreach (NavMeshAgent agent in All<NavMeshAgent> ())
				agent.Move ();
			now += Time.deltaTime;
			// The margin absorbs float rounding of the waits.
			foreach (Routine routine in routines.ToList ())
				if (routines.Contains (routine) && routine.until <= now + 1e-6)
					Step (routine);
		}

		internal static void Start (Routine routine)
		{
			routines.Add (routine);
			Step (routine);
		}

		static void Step (Routine routine)
		{
			if (routine.body.MoveNext ())
				routine.until = now + ((routine.body.Current as WaitForSeconds)?.seconds ?? 0);
			else
				routines.Remove (routine);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		Transform _parent;
		readonly List<Transform> children = new List<Transform> ();

		public Transform parent {
			get { return _parent; }
			set {
				_parent?.children.Remove (this);
				_parent = value;
				value?.children.Add (this);
			}
		}

		public int childCount => children.Count;

		public Transform GetChild (int index) => children[index];

		public Transform Find (string name) => children.FirstOrDefault (c => c.gameObject.name == name);

		// No rotation is modelled.
		public void LookAt (Vector3 worldPosition) { }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static float Distance (Vector3 a, Vector3 b) => (float)Math.Sqrt ((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t)
		{
			t = Math.Clamp (t, 0, 1);
			return new Vector3 (a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		public override string ToString () => $"({x:F1}, {y:F1}, {z:F1})";
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random ();

		// The upper bound is excluded.
		public static int Range (int min, int max) => random.Next (min, max);
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds) => this.seconds = seconds;
	}

	public static class Time
	{
		public static float deltaTime => 0.02f;
	}

	public static class Debug
	{
		public static void LogError (object message) => Console.WriteLine ("Error: " + message);
	}

	public static class Application
	{
		public static void ExternalEval (string script) => Console.WriteLine ("ExternalEval: " + script);

		public static void OpenURL (string url) => Console.WriteLine ("OpenURL: " + url);

		// Destroys every object that DontDestroyOnLoad did not keep, then builds the named scene.
		public static void LoadLevel (string name)
		{
			foreach (GameObject obj in Player.objects.ToList ())
				if (!obj.kept)
					Object.Destroy (obj);
			Player.scenes[name] ();
		}
	}

	/// <summary>
	/// Kept as key=value lines in a file in the working directory, so that values survive a restart.
	/// </summary>
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";

		static Dictionary<string, int> Load () => File.Exists (file) ? File.ReadAllLines (file).Select (l => l.Split ('=')).ToDictionary (p => p[0], p => int.Parse (p[1])) : new Dictionary<string, int> ();

		// A missing key reads 0.
		public static int GetInt (string key) => Load ().GetValueOrDefault (key);

		public static void SetInt (string key, int value)
		{
			Dictionary<string, int> prefs = Load ();
			prefs[key] = value;
			File.WriteAllLines (file, prefs.Select (p => p.Key + "=" + p.Value));
		}
	}

	public static class GUI
	{
		static readonly Stack<Rect> groups = new Stack<Rect> ();

		public static void BeginGroup (Rect position) => groups.Push (position);

		public static void EndGroup () => groups.Pop ();

		// There is no pointer here: a button writes where it stands and is never pressed.
		public static bool Button (Rect position, Texture image, GUIStyle style)
		{
			Console.WriteLine ($"GUI.Button at {position.x + groups.Sum (g => g.x)}, {position.y + groups.Sum (g => g.y)}, {position.width} x {position.height}");
			return false;
		}
	}

	public class GUIStyle { }

	public class Texture : Object { }

	public class Texture2D : Texture { }

	public class Animation : Behaviour
	{
		string clip;

		public bool isPlaying => clip != null;

		public void CrossFade (string animation) => clip = animation;

		public void Stop () => clip = null;
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }

		public void Play () => isPlaying = true;
	}

	public class ParticleSystem : Component
	{
		public void Play () { }
	}

	public class CharacterController : Behaviour { }

	/// <summary>
	/// Moves straight toward its destination at speed units a second while enabled; no path finding.
	/// </summary>
	public class NavMeshAgent : Behaviour
	{
		public float speed;
		Vector3? destination;

		public void SetDestination (Vector3 target) => destination = target;

		internal void Move ()
		{
			if (!enabled || destination == null)
				return;
			float distance = Vector3.Distance (transform.position, destination.Value);
			transform.position = Vector3.Lerp (transform.position, destination.Value, distance == 0 ? 1 : speed * Time.deltaTime / distance);
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public class Button : Component
	{
		public readonly ButtonClickedEvent onClick = new ButtonClickedEvent ();

		public class ButtonClickedEvent
		{
			Action listeners;

			public void AddListener (Action call) => listeners += call;

			public void Invoke () => listeners?.Invoke ();
		}
	}
}
