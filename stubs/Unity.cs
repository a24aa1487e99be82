// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): only the
// members that the scripts call, and a small player loop that the example drives. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Only null converts to false here, so a destroyed object still converts to true, unlike
		/// Unity, where a destroyed object converts to false.
		/// </summary>
		public static implicit operator bool (Object o) => o is not null;

		public override string ToString () => name;

		public static void DontDestroyOnLoad (Object target) => Engine.kept.Add (target as GameObject ?? ((Component) target).gameObject);

		/// <summary>
		/// It removes the object at once, unlike Unity, which destroys it at the end of the current
		/// frame.
		/// </summary>
		public static void Destroy (GameObject target) => Engine.objects.Remove (target);
	}

	public class GameObject : Object
	{
		public List<Component> components = new ();
		public Transform transform;
		public bool activeSelf = true;

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public void SetActive (bool value) => activeSelf = value;

		public T AddComponent<T> () where T : Component, new ()
		{
			T component = new T { gameObject = this };
			components.Add (component);
			(component as MonoBehaviour)?.Call ("Awake");
			return component;
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	public class Transform : Component
	{
		public Vector3 eulerAngles, localScale = new Vector3 (1, 1, 1);
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void Invoke (string methodName, float time) => Engine.invokes.Add ((this, methodName, Time.time + time));

		public static void print (object message) => Debug.Log (message);

		internal void Call (string method, bool invoked = false)
		{
			MethodInfo m = GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null)
				m.Invoke (this, null);
			else if (invoked)
				Debug.LogError ("Trying to Invoke method: " + GetType () + "." + method + " couldn't be called.");
		}
	}

	public class Animator : Behaviour { }

	public class Animation : Behaviour { }

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public void PlayOneShot (AudioClip clip) => Debug.Log ("Sound: " + clip);
	}

	// No physics is simulated: it keeps what it is given.
	public class Rigidbody2D : Component
	{
		public float gravityScale = 1;
		public Vector3 force;

		public void AddForce (Vector3 value) => force += value;
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 right => new Vector3 (1, 0, 0);
		public static Vector3 operator * (Vector3 v, float f) => new Vector3 (v.x * f, v.y * f, v.z * f);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public override string ToString () => $"({x}, {y}, {z})";
	}

	public struct Color
	{
		public float a;

		public override string ToString () => "alpha " + a;
	}

	public static class Time
	{
		public static float time;
	}

	public static class Mathf
	{
		/// <summary>
		/// The % operator keeps the sign of t, so a negative t differs from Unity. For t = -0.5 and
		/// length 1 this gives -0.5, where Unity gives 0.5.
		/// </summary>
		public static float PingPong (float t, float length) => length - Math.Abs (t % (2 * length) - length);
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine (message?.ToString ());
		public static void LogError (object message) => Console.WriteLine ("Error: " + message);
	}

	// Kept in PlayerPrefs.txt in the working folder, one key=value a line.
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, string> prefs;
		static Dictionary<string, string> Prefs => prefs ??= File.Exists (file) ? File.ReadLines (file).Select (l => l.Split ('=', 2)).ToDictionary (p => p[0], p => p[1]) : new ();

		public static bool HasKey (string key) => Prefs.ContainsKey (key);
		public static int GetInt (string key, int defaultValue = 0) => HasKey (key) ? int.Parse (Prefs[key]) : defaultValue;
		public static string GetString (string key, string defaultValue = "") => Prefs.GetValueOrDefault (key, defaultValue);
		public static void SetInt (string key, int value) => SetString (key, value.ToString ());

		public static void SetString (string key, string value)
		{
			Prefs[key] = value;
			File.WriteAllLines (file, Prefs.Select (p => p.Key + "=" + p.Value));
		}

		public static void DeleteAll ()
		{
			Prefs.Clear ();
			File.Delete (file);
		}
	}

	// The engine's part: the scene's objects, the pending Invokes and the player loop.
	public static class Engine
	{
		public static List<GameObject> objects = new ();
		public static HashSet<GameObject> kept = new ();
		public static List<(MonoBehaviour by, string method, float at)> invokes = new ();
		public static Action<string> buildScene;
		public static string activeScene;

		public static void Load (string scene)
		{
			objects.RemoveAll (o => !kept.Contains (o));
			invokes.RemoveAll (i => !kept.Contains (i.by.gameObject));
			activeScene = scene;
			buildScene (scene);
		}

		// A frame each 1/32 s: Start once on new behaviours, then Update, then the Invokes that are due.
		public static void Run (float seconds)
		{
			for (float end = Time.time + seconds; ; ) {
				var behaviours = objects.Where (o => o.activeSelf).SelectMany (o => o.components).OfType<MonoBehaviour> ().Where (b => b.enabled).ToList ();
				foreach (var b in behaviours.Where (b => !b.started)) {
					b.started = true;
					b.Call ("Start");
				}
				if (Time.time >= end)
					return;
				Time.time += 1 / 32f;
				foreach (var b in behaviours)
					b.Call ("Update");
				foreach (var i in invokes.Where (i => i.at <= Time.time).OrderBy (i => i.at).ToList ())
					if (invokes.Remove (i))
						i.by.Call (i.method, true);
			}
		}

		public static void Show ()
		{
			foreach (GameObject o in objects)
				Console.WriteLine (o.name + (o.activeSelf ? ": " : " (inactive): ") + string.Join ("; ", o.components.Select (c => c.GetType ().Name
					+ string.Concat (c.GetType ().GetFields ().Where (f => f.FieldType.IsValueType || f.FieldType == typeof (string) && f.Name != "name")
					.Select (f => " " + f.Name + "=" + f.GetValue (c))))));
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Color color = new Color { a = 1 };
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}

	public class Text : Behaviour
	{
		public string text;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		/// <summary>
		/// The scene is replaced and rebuilt at once, unlike Unity, which finishes the load in the
		/// next frame.
		/// </summary>
		public static void LoadScene (string sceneName) => Engine.Load (sceneName);
		public static Scene GetActiveScene () => new Scene { name = Engine.activeScene };
	}
}
