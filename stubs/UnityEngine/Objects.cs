// A stand-in for the Unity engine, not Unity itself: objects, components, the camera and physics,
// with only the members that the scripts in src/ call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();

		public Transform transform = new Transform();
		public bool activeSelf = true;

		public GameObject(string name, params System.Type[] components)
		{
			this.name = name;
			all.Add(this);
			foreach (var type in components)
				AddComponent(type);
		}

		public Component AddComponent(System.Type type)
		{
			var component = (Component)System.Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public Component GetComponent(string type) => components.Find(c => c.GetType().Name == type);

		public void SetActive(bool value)
		{
			activeSelf = value;
			Engine.Say(name + (value ? " shown" : " hidden"));
		}

		public static GameObject Find(string name) => all.Find(g => g.activeSelf && g.name == name);
	}

	/// <summary>Nothing has a parent, so the local position is the position.</summary>
	public class Transform
	{
		public Vector3 position;

		public Vector3 localPosition { get => position; set => position = value; }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		/// <summary>Runs the named method of this script to its first yield, and on as its waits end.</summary>
		public void StartCoroutine(string methodName) => Engine.StartCoroutine((IEnumerator)Engine.Send(this, methodName));

		public static void print(object message) => Debug.Log(message);
	}

	public class WaitForSeconds
	{
		public readonly float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	[System.AttributeUsage(System.AttributeTargets.Class)]
	public class RequireComponent : System.Attribute
	{
		/// <summary>
		/// The type is ignored here, while Unity adds the required component when the script is
		/// added.
		/// </summary>
		public RequireComponent(System.Type type) { }
	}

	/// <summary>An orthographic camera looking along +z, 100 pixels to a unit, centred on the screen.</summary>
	public class Camera : Behaviour
	{
		public static Camera main;

		/// <summary>
		/// Each new Camera becomes Camera.main here, whereas Unity returns the first enabled camera
		/// tagged MainCamera.
		/// </summary>
		public Camera() => main = this;

		public Vector3 WorldToScreenPoint(Vector3 point) => new Vector3(
			(point.x - transform.position.x) * 100 + Screen.width / 2,
			(point.y - transform.position.y) * 100 + Screen.height / 2,
			point.z - transform.position.z);

		public Vector3 ScreenToWorldPoint(Vector3 point) => new Vector3(
			(point.x - Screen.width / 2) / 100f + transform.position.x,
			(point.y - Screen.height / 2) / 100f + transform.position.y,
			point.z + transform.position.z);

		public Ray ScreenPointToRay(Vector3 point) => new Ray { origin = ScreenToWorldPoint(point) };
	}

	/// <summary>Every ray runs from the camera along +z.</summary>
	public struct Ray
	{
		public Vector3 origin;
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		/// <summary>Hits the nearest box collider whose box holds the ray.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit
			{
				collider = Engine.Active<BoxCollider>()
					.Where(b => b.Holds(new Vector3(ray.origin.x, ray.origin.y, b.transform.position.z)))
					.OrderBy(b => b.transform.position.z).FirstOrDefault()
			};
			return hit.collider != null;
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);

		internal bool Holds(Vector3 point)
		{
			var centre = transform.position;
			return System.Math.Abs(point.x - centre.x) <= size.x / 2 && System.Math.Abs(point.y - centre.y) <= size.y / 2
				&& System.Math.Abs(point.z - centre.z) <= size.z / 2;
		}
	}

	public class AudioClip : Object
	{
	}

	/// <summary>Nothing is heard: a clip played is printed.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		/// <summary>
		/// This stub never plays the clip on its own; in Unity a source with playOnAwake plays its
		/// clip when it wakes.
		/// </summary>
		public bool playOnAwake = true;

		public void Play() => Engine.Say(name + " plays " + clip?.name);
	}

	public class Animator : Behaviour
	{
		public float speed = 1;

		public void Play(string stateName) => Engine.Say(name + " animates " + stateName);
	}

	public class ParticleSystem : Component
	{
		public void Emit(int count) => Engine.Say(name + " emits " + count);
	}

	public class Material
	{
		public Color color = Color.white;
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}
}
