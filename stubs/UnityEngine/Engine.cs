// A stand-in for the Unity engine, not Unity itself: the player loop, input, time and the phone,
// doing only what the scripts in src/ call. What a player would see or hear is printed and kept in Log.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The player loop, run frame by frame by the host, and what the host reads back.
	/// </summary>
	public static class Engine
	{
		public static readonly List<string> Log = new List<string>();
		/// <summary>The labels that OnGUI drew in the last frame.</summary>
		public static readonly List<string> Labels = new List<string>();

		class Routine { public IEnumerator steps; public float at; }
		static readonly List<Routine> routines = new List<Routine>();
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static GameObject pressed;

		public static void Say(string line)
		{
			System.Console.WriteLine(line);
			Log.Add(line);
		}

		/// <summary>Empties the scene, as a fresh start of the game would.</summary>
		public static void Reset()
		{
			GameObject.all.Clear();
			routines.Clear();
			touching.Clear();
			Log.Clear();
			Labels.Clear();
			Time.time = 0;
			pressed = null;
			Input.mouseDown = Input.mouseUp = Input.mouseHeld = false;
			Input.key = null;
		}

		/// <summary>The components of type T on the shown objects.</summary>
		public static IEnumerable<T> Active<T>() =>
			GameObject.all.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<T>()).ToList();

		internal static object Send(object target, string message, params object[] args) =>
			target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				?.Invoke(target, args);

		static void SendAll(GameObject target, string message, params object[] args)
		{
			foreach (var script in target.components.OfType<MonoBehaviour>().ToList())
				Send(script, message, args);
		}

		internal static void StartCoroutine(IEnumerator steps)
		{
			var routine = new Routine { steps = steps };
			routines.Add(routine);
			Step(routine);
		}

		static void Step(Routine routine)
		{
			if (routine.steps.MoveNext())
				routine.at = Time.time + ((routine.steps.Current as WaitForSeconds)?.seconds ?? 0);
			else
				routines.Remove(routine);
		}

		/// <summary>One frame, in Unity's order.</summary>
		public static void Frame()
		{
			Time.time += Time.deltaTime;
			foreach (var script in Active<MonoBehaviour>().Where(s => s.enabled && !s.started))
			{
				script.started = true;
				Send(script, "Start");
			}

			var colliders = Active<BoxCollider>();
			foreach (var zone in colliders.Where(c => c.isTrigger))
				foreach (var walker in colliders.Where(c => c != zone))
					if (!zone.Holds(walker.transform.position))
						touching.Remove((zone, walker));
					else if (touching.Add((zone, walker)))
						SendAll(zone.gameObject, "OnTriggerEnter", walker);

			if (Input.mouseDown && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out RaycastHit hit))
			{
				pressed = hit.collider.gameObject;
				SendAll(pressed, "OnMouseDown");
			}
			if (pressed != null && Input.mouseHeld)
				SendAll(pressed, "OnMouseDrag");
			if (pressed != null && Input.mouseUp)
			{
				SendAll(pressed, "OnMouseUp");
				pressed = null;
			}

			foreach (var script in Active<MonoBehaviour>().Where(s => s.enabled))
				Send(script, "Update");
			foreach (var routine in routines.Where(r => Time.time >= r.at).ToList())
				Step(routine);
			Labels.Clear();
			foreach (var script in Active<MonoBehaviour>().Where(s => s.enabled))
				Send(script, "OnGUI");

			Input.mouseDown = Input.mouseUp = false;
			Input.key = null;
		}
	}

	public static class Time
	{
		public static readonly float deltaTime = 0.02f;
		public static float time;
	}

	/// <summary>The host sets the mouse and keys; the press and release hold for one frame.</summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseDown, mouseUp, mouseHeld;
		public static string key;

		public static bool GetMouseButtonDown(int button) => mouseDown;
		public static bool GetMouseButtonUp(int button) => mouseUp;
		public static bool GetKeyDown(string name) => key == name;
	}

	public static class Screen
	{
		public static readonly int width = 800, height = 480;
	}

	public static class Application
	{
		/// <summary>The stand-in plays the built game on the phone.</summary>
		public static bool isEditor => false;
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.Say("log: " + message);
	}

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
	}

	public static class Random
	{
		static readonly System.Random numbers = new System.Random();

		public static float Range(float min, float max) => min + (float)numbers.NextDouble() * (max - min);
	}

	/// <summary>
	/// The phone's activity. Its camera flash, vibrator and ad service are not rebuilt: a call is
	/// printed and does nothing else.
	/// </summary>
	public class AndroidJavaObject : System.IDisposable
	{
		public void Call(string methodName, params object[] args) => Engine.Say("activity: " + methodName);

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { }

		public T GetStatic<T>(string fieldName) => (T)(object)new AndroidJavaObject();
	}
}
