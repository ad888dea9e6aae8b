// Stand-in for the Unity engine, a host program that is not rebuilt here: only the members that
// the game's scripts call, doing just enough that each script really runs, and a Host class for
// the program that plays the engine's part (the scene and the frame step).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Host
	{
		public static List<GameObject> scene = new List<GameObject>();
		static List<(IEnumerator routine, float at)> waiting = new List<(IEnumerator, float)>();
		static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static void Clear()
		{
			scene.Clear(); waiting.Clear(); started.Clear(); touching.Clear();
			Time.time = 0; Time.timeScale = 1;
			Application.platform = RuntimePlatform.LinuxPlayer;
			Application.loadedLevelName = null;
		}

		internal static List<T> Components<T>() => scene.ToList().SelectMany(o => o.components.OfType<T>()).ToList();

		// One frame of the given seconds: Start before a script's first Update, then triggers, then
		// the coroutines whose wait has passed on the scaled clock. The input lasts one frame.
		public static void Frame(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (var script in Components<MonoBehaviour>())
			{
				if (started.Add(script))
					script.Call("Start", null);
				script.Call("Update", null);
			}
			var colliders = Components<Collider>();
			foreach (var trigger in colliders.Where(c => c.isTrigger))
				foreach (var other in colliders.Where(c => c != trigger))
				{
					if (!trigger.Overlaps(other))
						touching.Remove((trigger, other));
					else if (touching.Add((trigger, other)))
						trigger.SendMessage("OnTriggerEnter", other);
				}
			foreach (var w in waiting.ToList())
				if (w.at <= Time.time)
				{
					waiting.Remove(w);
					Run(w.routine);
				}
			Input.mouseUp = false;
			Input.touches = new Touch[0];
		}

		internal static void Run(IEnumerator routine)
		{
			if (routine.MoveNext())
				waiting.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}
	}

	public class Object
	{
		public virtual string name { get; set; }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var source = original as GameObject ?? ((Component)original).gameObject;
			var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
			copy.components.Clear();
			foreach (var c in source.components)
			{
				var clone = (Component)c.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			copy.transform.position = position;
			return original is Transform ? copy.transform : copy;
		}

		public static void Destroy(Object obj) => Host.scene.Remove(obj as GameObject);
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public string tag = "";
		public Transform transform => components[0] as Transform;

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Host.scene.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public static GameObject Find(string name) => Host.scene.Find(o => o.name == name);
		public Component GetComponent(string type) => components.Find(c => c.GetType().Name == type);

		public void SendMessage(string methodName, object value = null)
		{
			foreach (var c in components.ToList())
				c.Call(methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public GUITexture guiTexture => gameObject.GetComponent("GUITexture") as GUITexture;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);

		// Calls the public method of that name, if any, with the value where it takes one; a
		// method that returns IEnumerator runs as a coroutine.
		internal void Call(string methodName, object value)
		{
			var m = GetType().GetMethod(methodName);
			if (m == null)
				return;
			if (m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }) is IEnumerator routine)
				Host.Run(routine);
		}
	}

	public class MonoBehaviour : Component
	{
		public void StartCoroutine(IEnumerator routine) => Host.Run(routine);
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 forward = new Vector3(0, 0, 1);
		public Transform parent;

		public void LookAt(Transform target)
		{
			Vector3 d = new Vector3(target.position.x - position.x, target.position.y - position.y, target.position.z - position.z);
			float m = (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
			forward = new Vector3(d.x / m, d.y / m, d.z / m);
		}
	}

	// Sees the screen one pixel to one world unit from its own x and y, looking along +z.
	public class Camera : Component
	{
		public Ray ScreenPointToRay(Vector3 p) => new Ray(new Vector3(transform.position.x + p.x, transform.position.y + p.y, transform.position.z), new Vector3(0, 0, 1));
	}

	// Stands in for the sound device.
	public class AudioSource : Component
	{
		public void Play() => Console.WriteLine(name + " plays");
	}

	// An axis-aligned box of its transform's localScale around its position.
	public class Collider : Component
	{
		public bool isTrigger;

		internal bool Overlaps(Collider other)
		{
			for (int i = 0; i < 3; i++)
				if (Math.Abs(transform.position[i] - other.transform.position[i]) > (transform.localScale[i] + other.transform.localScale[i]) / 2)
					return false;
			return true;
		}

		// How far along the ray it enters the box, or infinity where it misses.
		internal float Enter(Ray ray)
		{
			float near = 0, far = Mathf.Infinity;
			for (int i = 0; i < 3; i++)
			{
				float o = ray.origin[i], d = ray.direction[i], c = transform.position[i], half = transform.localScale[i] / 2;
				if (d == 0)
				{
					if (Math.Abs(o - c) > half)
						return Mathf.Infinity;
					continue;
				}
				float t1 = (c - half - o) / d, t2 = (c + half - o) / d;
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far ? near : Mathf.Infinity;
		}
	}

	// Hit when the screen point lies in the rectangle of its localScale (pixels) around its position.
	public class GUITexture : Component
	{
		public Color color;
		public bool HitTest(Vector2 p) => Math.Abs(p.x - transform.position.x) <= transform.localScale.x / 2 && Math.Abs(p.y - transform.position.y) <= transform.localScale.y / 2;
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit();
			foreach (var c in Host.Components<Collider>())
			{
				float d = c.Enter(ray);
				if (d < maxDistance)
				{
					maxDistance = d;
					hit.collider = c;
				}
			}
			return hit.collider != null;
		}
	}

	public struct RaycastHit { public Collider collider; }

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	// Set by the host before a frame.
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseUp;
		public static Touch[] touches = new Touch[0];
		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index) => touches[index];
		public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
	}

	public struct Touch { public Vector2 position; public TouchPhase phase; }
	public enum TouchPhase { Began }
	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application
	{
		public static RuntimePlatform platform;
		public static string loadedLevelName;
		public static void LoadLevel(string name) => loadedLevelName = name;
	}

	public static class Time { public static float timeScale = 1, deltaTime, time; }

	public class WaitForSeconds
	{
		public float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity;
		public static float Max(float a, float b) => Math.Max(a, b);
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		internal float this[int i] => i == 0 ? x : i == 1 ? y : z;
	}

	public struct Quaternion { public static Quaternion identity; }
	public struct Color { public float a; }
}
