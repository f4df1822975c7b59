// Stand-in for the Unity engine: time, input, GUI, saved values, levels, and the frame that the
// host runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime;

		public static float time;

		public static float timeScale = 1f;
	}

	public static class Screen
	{
		/// <summary>
		/// The screen size is fixed at 800 by 480 here, unlike Unity, which reports the real
		/// display or window.
		/// </summary>
		public static int width = 800;

		public static int height = 480;
	}

	public static class SystemInfo
	{
		public static string operatingSystem = Environment.OSVersion.VersionString;
	}

	public static class Input
	{
		public static int touchCount => Engine.touches.Count;

		public static bool GetKeyDown(string name) => Engine.keys.Contains(name);

		public static Touch GetTouch(int index) => Engine.touches[index];
	}

	public static class GUI
	{
		public static void DrawTexture(Rect position, Texture image) => Engine.Draw("DrawTexture", image.name, position, null);

		public static void Label(Rect position, string text, GUIStyle style) => Engine.Draw("Label", text, position, style);

		public static void Box(Rect position, string text) => Engine.Draw("Box", text, position, null);

		public static void Box(Rect position, string text, GUIStyle style) => Engine.Draw("Box", text, position, style);

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Engine.Draw("Button", text, position, style);
			return Engine.click.HasValue && position.Contains(Engine.click.Value);
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory for the process, unlike Unity, which keeps PlayerPrefs on
		/// disk between runs.
		/// </summary>
		private static Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key) => values.GetValueOrDefault(key);

		public static void SetInt(string key, int value) => values[key] = value;
	}

	public static class Application
	{
		public static string loadedLevelName;

		// The level loads at the end of the frame.
		public static void LoadLevel(string name) => Engine.pending = name;
	}

	public class WaitForSeconds
	{
		internal float left;

		public WaitForSeconds(float seconds)
		{
			left = seconds;
		}
	}

	// The host's side: it builds each level by name, gives the input of the next frame, runs the
	// frames and reads what OnGUI drew in the last one.
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject>();

		public static Action<string> build;

		public static HashSet<string> keys = new HashSet<string>();

		public static List<Touch> touches = new List<Touch>();

		public static Vector2? click;

		public static List<string> drawn = new List<string>();

		internal static string pending;

		private static List<IEnumerator> coroutines = new List<IEnumerator>();

		private static HashSet<Component> awake = new HashSet<Component>();

		private static HashSet<Component> started = new HashSet<Component>();

		public static void Load(string level)
		{
			objects.Clear();
			coroutines.Clear();
			awake.Clear();
			started.Clear();
			pending = null;
			Application.loadedLevelName = level;
			build(level);
		}

		// Puts an object and its children into the loaded level.
		public static void Add(GameObject o)
		{
			objects.Add(o);
			foreach (Transform child in o.transform.children)
			{
				Add(child.gameObject);
			}
		}

		internal static void Remove(GameObject o)
		{
			objects.Remove(o);
			foreach (Transform child in o.transform.children)
			{
				Remove(child.gameObject);
			}
		}

		internal static void Wake()
		{
			foreach (MonoBehaviour behaviour in Behaviours().Where(awake.Add))
			{
				Call(behaviour, "Awake");
			}
		}

		public static void Frame(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Wake();
			foreach (MonoBehaviour behaviour in Behaviours().Where(started.Add))
			{
				Call(behaviour, "Start");
			}
			foreach (Rigidbody body in objects.ConvertAll(o => o.rigidbody).Where(b => b != null))
			{
				body.transform.position += body.velocity * Time.deltaTime;
			}
			foreach (MonoBehaviour behaviour in Behaviours())
			{
				Call(behaviour, "Update");
			}
			// A routine goes on once the scaled time of its WaitForSeconds has passed.
			foreach (IEnumerator routine in coroutines.ToArray())
			{
				if (!(routine.Current is WaitForSeconds wait && (wait.left -= Time.deltaTime) > 0) && !routine.MoveNext())
				{
					coroutines.Remove(routine);
				}
			}
			drawn.Clear();
			foreach (MonoBehaviour behaviour in Behaviours())
			{
				Call(behaviour, "OnGUI");
			}
			keys.Clear();
			touches.Clear();
			click = null;
			if (pending != null)
			{
				Load(pending);
			}
		}

		internal static void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				coroutines.Add(routine);
			}
		}

		// The engine finds a script's Awake, Start, Update, OnGUI and messages by name.
		internal static void Call(Component component, string method, params object[] arguments)
		{
			// Only public methods are found, unlike Unity, which also calls private Awake, Update,
			// OnGUI and message methods; a missing method is skipped silently, where Unity's
			// SendMessage logs an error if no component has it.
			component.GetType().GetMethod(method)?.Invoke(component, arguments);
		}

		internal static void Draw(string kind, string text, Rect r, GUIStyle style)
		{
			drawn.Add(string.Format("{0} \"{1}\" ({2:0.#}, {3:0.#}, {4:0.#}, {5:0.#})", kind, text.Replace("\n", "\\n"), r.x, r.y, r.width, r.height) + (style == null ? "" : " " + style.name + " " + style.fontSize));
		}

		private static IEnumerable<MonoBehaviour> Behaviours() => objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
	}
}
