// Stand-in for the Unity engine's player loop and its static services (Time, Input, Screen,
// Application, PlayerPrefs, Debug, Random, GUI). A host builds the scene's objects, sets Input and
// Screen, and calls Engine.Frame for each frame; Engine.Reset empties the scene for a new run.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {

	public static class Engine {
		public static List<GameObject> scene = new List<GameObject>();

		/// <summary>
		/// One frame of the given seconds: Start once, then FixedUpdate, Update, the coroutines and
		/// OnGUI on the enabled components of active objects, in the order they were added. A level
		/// asked for during the frame is loaded at its end: every object is destroyed.
		/// </summary>
		public static void Frame (float seconds) {
			Time.deltaTime = seconds * Time.timeScale;
			GUI.drawn.Clear();
			foreach (MonoBehaviour b in Live()) {
				if (b.started) continue;
				b.started = true;
				b.Send("Start");
			}
			Send("FixedUpdate");
			Send("Update");
			foreach (MonoBehaviour b in Live()) b.RunCoroutines();
			Send("OnGUI");
			Input.keysDown.Clear();
			Input.mouseButtonsDown.Clear();
			if (Application.loading) {
				Application.loading = false;
				foreach (GameObject go in scene.ToArray()) Object.Destroy(go);
			}
		}

		static void Send (string message) {
			foreach (MonoBehaviour b in Live()) {
				if (b.started) b.Send(message);
			}
		}

		static List<MonoBehaviour> Live () {
			List<MonoBehaviour> live = new List<MonoBehaviour>();
			foreach (GameObject go in scene.ToArray()) {
				foreach (Component c in go.components.ToArray()) {
					MonoBehaviour b = c as MonoBehaviour;
					if (b && go.activeSelf && b.enabled && b.awake) live.Add(b);
				}
			}
			return live;
		}

		/// <summary>
		/// An empty scene, cleared PlayerPrefs and Input, time running, no level loaded.
		/// </summary>
		public static void Reset () {
			foreach (GameObject go in scene.ToArray()) Object.Destroy(go);
			PlayerPrefs.values.Clear();
			Input.keys.Clear();
			Input.keysDown.Clear();
			Input.mouseButtons.Clear();
			Input.mouseButtonsDown.Clear();
			Input.touches = new Touch[0];
			Input.axes.Clear();
			Time.timeScale = 1f;
			Application.loading = false;
			Application.loadedLevel = 0;
			Application.loadedLevelName = null;
			Application.isEditor = false;
		}
	}

	public static class Time {
		public static float deltaTime;
		public static float timeScale = 1f;
	}

	/// <summary>
	/// As in the engine, the size can't be read while a script is constructed (in a field
	/// initializer).
	/// </summary>
	public static class Screen {
		internal static bool constructing;

		public static int width {
			get { return Size(1280); }
		}

		public static int height {
			get { return Size(720); }
		}

		static int Size (int value) {
			if (constructing) throw new InvalidOperationException("Screen is read in a script's constructor");
			return value;
		}
	}

	/// <summary>
	/// The host presses and releases; a "down" state lasts the frame it was pressed in.
	/// </summary>
	public static class Input {
		public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static HashSet<int> mouseButtons = new HashSet<int>();
		public static HashSet<int> mouseButtonsDown = new HashSet<int>();
		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];
		public static Dictionary<string, float> axes = new Dictionary<string, float>();

		public static void PressKey (KeyCode key) {
			keys.Add(key);
			keysDown.Add(key);
		}

		public static void PressMouse (int button) {
			mouseButtons.Add(button);
			mouseButtonsDown.Add(button);
		}

		public static bool GetKey (KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown (KeyCode key) { return keysDown.Contains(key); }
		public static bool anyKey { get { return keys.Count > 0; } }
		public static bool anyKeyDown { get { return keysDown.Count > 0; } }
		public static bool GetMouseButton (int button) { return mouseButtons.Contains(button); }
		public static bool GetMouseButtonDown (int button) { return mouseButtonsDown.Contains(button); }
		public static int touchCount { get { return touches.Length; } }

		public static float GetAxis (string axisName) {
			float value;
			axes.TryGetValue(axisName, out value);
			return value;
		}
	}

	public enum KeyCode { UpArrow, DownArrow, LeftArrow, RightArrow, Q, E, Space }

	public enum TouchPhase { Began, Moved }

	public struct Touch {
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>
	/// No scene files exist: a load destroys the scene at the frame's end and records what was
	/// asked for; the host builds the next scene.
	/// </summary>
	public static class Application {
		public static int loadedLevel;
		public static string loadedLevelName;
		public static bool isEditor;
		internal static bool loading;

		public static void LoadLevel (int index) {
			loading = true;
			loadedLevel = index;
			loadedLevelName = null;
		}

		public static void LoadLevel (string name) {
			loading = true;
			loadedLevel = -1;
			loadedLevelName = name;
		}
	}

	/// <summary>
	/// Ints in memory; Save writes them to PlayerPrefs.txt beside the program, read back by the
	/// next run.
	/// </summary>
	public static class PlayerPrefs {
		static string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		internal static Dictionary<string, int> values = Load();

		static Dictionary<string, int> Load () {
			Dictionary<string, int> saved = new Dictionary<string, int>();
			if (!File.Exists(file)) return saved;
			foreach (string line in File.ReadAllLines(file)) {
				int tab = line.LastIndexOf('\t');
				saved[line.Substring(0, tab)] = int.Parse(line.Substring(tab + 1));
			}
			return saved;
		}

		public static bool HasKey (string key) { return values.ContainsKey(key); }
		public static void SetInt (string key, int value) { values[key] = value; }
		public static void DeleteKey (string key) { values.Remove(key); }

		public static int GetInt (string key) {
			int value;
			values.TryGetValue(key, out value);
			return value;
		}

		public static void Save () {
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> kv in values) lines.Add(kv.Key + "\t" + kv.Value);
			File.WriteAllLines(file, lines);
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine(message);
		}
	}

	public static class Random {
		static System.Random source = new System.Random();

		/// <summary>
		/// The upper bound is excluded.
		/// </summary>
		public static int Range (int min, int max) {
			return max <= min ? min : source.Next(min, max);
		}
	}

	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	/// <summary>
	/// Keeps what was drawn in the current frame.
	/// </summary>
	public static class GUI {
		public static List<Texture> drawn = new List<Texture>();

		public static void DrawTexture (Rect position, Texture image) {
			drawn.Add(image);
		}

		public static void DrawTexture (Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) {
			drawn.Add(image);
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public class RangeAttribute : Attribute {
		public RangeAttribute (float min, float max) {
		}
	}

	public class HideInInspector : Attribute {
	}

	public class AddComponentMenu : Attribute {
		public AddComponentMenu (string menuName) {
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		public Type type;

		public RequireComponent (Type type) {
			this.type = type;
		}
	}
}
