// Stand-in for the Unity engine, which can't be had here. It holds only the members that the scripts
// in src/ call, and a small host side that example/ and the tests drive: Engine.Frame runs one frame,
// Input.Press presses a button for the next one.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		// False once the object has left the world (destroyed, or its scene ended).
		public static implicit operator bool(Object o) => o is Component c ? (bool)c.gameObject : o is GameObject g ? GameObject.world.Contains(g) : o != null;

		/// <summary>
		/// This stub removes only a GameObject and none of its children, and it ignores a component
		/// passed here. Unity destroys a component on its own and destroys a GameObject together
		/// with its children.
		/// </summary>
		public static void Destroy(Object obj, float t = 0)
		{
			if (obj is GameObject g)
				Engine.destroys.Add((g, Time.time + t));
		}

		/// <summary>
		/// The source's children are not copied, unlike Unity's Instantiate, which copies the whole
		/// hierarchy.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var source = (GameObject)original;
			var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
			copy.components.Clear();
			foreach (var component in source.components) {
				var clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				if (clone is MonoBehaviour script)
					script.started = false;
				copy.components.Add(clone);
			}
			copy.transform.position = position;
			copy.transform.parent = null;
			return copy;
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> world = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		/// <summary>
		/// Any string is accepted as a tag here, and FindGameObjectsWithTag returns an empty array
		/// for an unknown tag. Unity throws for a tag that is not defined in its tag list.
		/// </summary>
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			world.Add(this);
		}

		public Transform transform => GetComponent<Transform>();
		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}
		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		public static GameObject Find(string name) => world.Find(g => g.name == name);
		public static GameObject[] FindGameObjectsWithTag(string tag) => world.FindAll(g => g.tag == tag).ToArray();

		public void SendMessage(string methodName, object value = null)
		{
			if (!Send(methodName, value))
				Debug.Log("SendMessage " + methodName + " has no receiver!");
		}
		internal bool Send(string methodName, object value)
		{
			bool found = false;
			foreach (var script in components.OfType<MonoBehaviour>().ToArray())
				found |= script.Call(methodName, value);
			return found;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// Frame calls Start, FixedUpdate and Update whatever this flag says. Unity skips these
		/// calls on a disabled script.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
		public static void print(object message) => Debug.Log(message);

		internal bool Call(string methodName, object value = null)
		{
			var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
			return method != null;
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		/// <summary>
		/// This is a plain field, so moving the parent does not move the child, as it would in
		/// Unity.
		/// </summary>
		public Transform parent;
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
	}

	// Plays for one second, then stops.
	public class ParticleSystem : Component
	{
		float end;
		public bool isPlaying => Time.time < end;
		public void Play() => end = Time.time + 1;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = new Color { a = 1 };
	}

	public class Material
	{
		public Texture mainTexture;
	}

	public class Texture : Object { }

	// No video is shown here.
	public class MovieTexture : Texture
	{
		public void Play() { }
	}

	public class Rigidbody2D : Component { }

	// A box at its object's position.
	public class Collider2D : Behaviour
	{
		public Vector2 size = new Vector2(1, 1);
	}

	public class RequireComponent : Attribute
	{
		/// <summary>
		/// The argument is ignored here. Unity adds the named component when a script carrying this
		/// attribute is added.
		/// </summary>
		public RequireComponent(Type requiredComponent) { }
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static float Distance(Vector3 a, Vector3 b) => (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
	}

	public struct Quaternion
	{
		public static Quaternion identity => new Quaternion();
	}

	public struct Color
	{
		public float a;
	}

	public static class Time
	{
		public static float time;
		/// <summary>
		/// Fixed at 1/60 s here. In Unity it is the measured length of the last frame.
		/// </summary>
		public static float deltaTime = 1f / 60;
	}

	public static class Random
	{
		static System.Random generator = new System.Random();
		public static void InitState(int seed) => generator = new System.Random(seed);
		public static float value => (float)generator.NextDouble();
		public static float Range(float min, float max) => min + value * (max - min);
	}

	public static class Mathf
	{
		public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);

		// Value noise: a hashed value in 0..1 at each whole point, eased in between.
		public static float PerlinNoise(float x, float y)
		{
			int ix = (int)Math.Floor(x), iy = (int)Math.Floor(y);
			float fx = Ease(x - ix), fy = Ease(y - iy);
			return Lerp(Lerp(Hash(ix, iy), Hash(ix + 1, iy), fx), Lerp(Hash(ix, iy + 1), Hash(ix + 1, iy + 1), fx), fy);
		}
		static float Ease(float t) => t * t * (3 - 2 * t);
		static float Hash(int x, int y)
		{
			uint h = (uint)(x * 374761393 + y * 668265263);
			h = (h ^ (h >> 13)) * 1274126177;
			return (h ^ (h >> 16)) / (float)uint.MaxValue;
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Input
	{
		static HashSet<string> down = new HashSet<string>();
		public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
		public static void Press(string buttonName) => down.Add(buttonName);
		internal static void Release() => down.Clear();
	}

	// The host's frame loop.
	public static class Engine
	{
		public static string loadedScene;
		internal static List<(GameObject obj, float due)> destroys = new List<(GameObject, float)>();
		static List<(MonoBehaviour owner, IEnumerator routine, float due)> coroutines = new List<(MonoBehaviour, IEnumerator, float)>();
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		static float fixedTime;

		// Ends the scene: its objects go, static fields stay. With no scene named, the host starts anew at time 0.
		public static void Clear(string scene = null)
		{
			if (scene == null)
				Time.time = fixedTime = 0;
			loadedScene = scene;
			GameObject.world.Clear();
			destroys.Clear();
			coroutines.Clear();
			touching.Clear();
		}

		internal static void Resume(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext())
				coroutines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}

		public static void Frame()
		{
			Time.time += Time.deltaTime;
			var scripts = GameObject.world.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (var script in scripts.Where(s => !s.started).ToList()) {
				script.started = true;
				script.Call("Start");
			}

			// Physics steps every 0.02 s, as in Unity: a frame of 1/60 s holds one, or none.
			for (; fixedTime <= Time.time + 0.0001f; fixedTime += 0.02f) {
				foreach (var script in scripts)
					script.Call("FixedUpdate");
				var colliders = GameObject.world.Select(g => g.GetComponent<Collider2D>()).Where(c => c != null).ToList();
				for (int i = 0; i < colliders.Count; i++) {
					for (int j = i + 1; j < colliders.Count; j++) {
						Collider2D a = colliders[i], b = colliders[j];
						Vector3 pa = a.transform.position, pb = b.transform.position;
						bool overlap = Math.Abs(pa.x - pb.x) * 2 < a.size.x + b.size.x && Math.Abs(pa.y - pb.y) * 2 < a.size.y + b.size.y;
						if (overlap && touching.Add((a, b)))
							Trigger("OnTriggerEnter2D", a, b);
						if (overlap)
							Trigger("OnTriggerStay2D", a, b);
						else if (touching.Remove((a, b)))
							Trigger("OnTriggerExit2D", a, b);
					}
				}
			}

			foreach (var script in scripts)
				script.Call("Update");

			var waited = coroutines.FindAll(c => c.due <= Time.time);
			coroutines.RemoveAll(c => c.due <= Time.time);
			foreach (var c in waited) {
				if (c.owner)
					Resume(c.owner, c.routine);
			}

			GameObject.world.RemoveAll(g => destroys.Exists(d => d.obj == g && d.due <= Time.time));
			destroys.RemoveAll(d => d.due <= Time.time);
			Input.Release();
			if (loadedScene != null)
				Clear(loadedScene);
		}

		static void Trigger(string message, Collider2D a, Collider2D b)
		{
			a.gameObject.Send(message, b);
			b.gameObject.Send(message, a);
		}
	}
}

namespace UnityEngine.UI
{
	public class Slider : Behaviour
	{
		/// <summary>
		/// Stores any number. Unity's Slider clamps value to its minValue..maxValue range.
		/// </summary>
		public float value;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// The scene ends at the end of this frame; the host reads Engine.loadedScene.
		public static void LoadScene(string sceneName) => Engine.loadedScene = sceneName;
	}
}
