// Stands in for the Unity engine: the host's side, which opens scenes and runs their frames, and
// the static classes that the frames drive.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<Routine> routines = new List<Routine> ();
		internal static readonly List<string> opened = new List<string> ();
		internal static readonly HashSet<KeyCode> released = new HashSet<KeyCode> ();
		internal static string scene, pending;
		internal static double time;

		// Makes the named scene the open one, empty.
		public static void Open (string name)
		{
			if (!opened.Contains (name))
				opened.Add (name);
			scene = name;
			pending = null;
			objects.Clear ();
			routines.Clear ();
		}

		// Runs one frame and returns the name of the scene loaded at its end, or null.
		public static string Step (float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			time += Time.deltaTime;
			List<MonoBehaviour> scripts = new List<MonoBehaviour> ();
			foreach (GameObject o in objects.ToArray ())
				foreach (Component component in o.components)
					if (component is MonoBehaviour)
						scripts.Add ((MonoBehaviour)component);
			foreach (MonoBehaviour script in scripts)
				if (Runs (script) && !script.started) {
					script.started = true;
					script.Call ("Start");
				}
			foreach (MonoBehaviour script in scripts)
				if (Runs (script) && script.started)
					script.Call ("Update");
			foreach (Routine routine in routines.ToArray ())
				if (routine.due <= time && routines.Remove (routine))
					Run (routine);
			released.Clear ();
			string loaded = pending;
			if (loaded != null)
				Open (loaded);
			return loaded;
		}

		// Releases the key for the next frame.
		public static void Release (KeyCode key)
		{
			released.Add (key);
		}

		static bool Runs (MonoBehaviour script)
		{
			return script.enabled && script.gameObject.activeInHierarchy;
		}

		// Runs the routine to its next wait.
		internal static void Run (Routine routine)
		{
			if (routine.steps.MoveNext ()) {
				WaitForSeconds wait = routine.steps.Current as WaitForSeconds;
				routine.due = time + (wait != null ? wait.seconds : 0);
				routines.Add (routine);
			}
		}
	}

	// A coroutine or an Invoke waiting for its time.
	class Routine
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator steps;
		internal readonly bool stopsWhenInactive;
		internal double due;

		internal Routine (MonoBehaviour owner, IEnumerator steps, bool stopsWhenInactive)
		{
			this.owner = owner;
			this.steps = steps;
			this.stopsWhenInactive = stopsWhenInactive;
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public static class Input
	{
		// Set by the host, as the device would.
		public static Vector3 acceleration;

		public static bool GetKeyUp (KeyCode key)
		{
			return Engine.released.Contains (key);
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get { return Engine.scene; } }
		public static int loadedLevel { get { return Engine.opened.IndexOf (Engine.scene); } }
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

		// The load takes effect at the end of the frame.
		public static void LoadLevel (string name)
		{
			Engine.pending = name;
		}

		public static void LoadLevel (int index)
		{
			LoadLevel (Engine.opened [index]);
		}

		public static AsyncOperation LoadLevelAsync (string name)
		{
			LoadLevel (name);
			return new AsyncOperation ();
		}
	}

	// Kept in memory.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object> ();

		public static string GetString (string key)
		{
			object value;
			return prefs.TryGetValue (key, out value) && value is string ? (string)value : "";
		}

		public static int GetInt (string key)
		{
			object value;
			return prefs.TryGetValue (key, out value) && value is int ? (int)value : 0;
		}

		public static void SetString (string key, string value)
		{
			prefs [key] = value;
		}

		public static void SetInt (string key, int value)
		{
			prefs [key] = value;
		}

		public static bool HasKey (string key)
		{
			return prefs.ContainsKey (key);
		}

		public static void DeleteAll ()
		{
			prefs.Clear ();
		}
	}
}
