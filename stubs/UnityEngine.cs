// Stand-in for the Unity engine: only the members that the game's scripts call, and Engine, the
// host's side of it. It runs the scripts frame by frame as Unity does, with no drawing and no
// physics: the host builds each level's objects and delivers touches and collisions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	}

	public struct Quaternion
	{
		public static Quaternion identity => new Quaternion();
	}

	public class Object
	{
		public string name;

		public override string ToString() => name;

		/// <summary>Copies the prefab's object with its components and children into the scene, at
		/// the position given, and returns the copy's part of the original's type.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = (original as GameObject ?? ((Component)original).gameObject).Copy(null);
			copy.transform.position = position;
			return original is GameObject ? copy : copy.GetComponent(original.GetType());
		}

		/// <summary>Takes the object out of the scene once t seconds have run; the earliest call
		/// wins.</summary>
		public static void Destroy(GameObject obj, float t = 0)
		{
			float at = Time.time + t;
			if (obj.inScene && (!Engine.doomed.TryGetValue(obj, out float was) || at < was))
				Engine.doomed[obj] = at;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf = true;
		internal bool inScene = true;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public Transform transform => GetComponent<Transform>();
		public Renderer renderer => GetComponent<Renderer>();
		public Collider collider => GetComponent<Collider>();
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

		public static GameObject[] FindGameObjectsWithTag(string tag) =>
			Engine.scene.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();

		public void SetActiveRecursively(bool state)
		{
			activeSelf = state;
			foreach (Transform child in transform.children)
				child.gameObject.SetActiveRecursively(state);
		}

		/// <summary>Calls the named method, public or private, on every behaviour of the object; one
		/// that returns IEnumerator runs as a coroutine.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
				received |= Engine.Call(behaviour, methodName, value);
			if (!received)
				Console.WriteLine("SendMessage " + methodName + " has no receiver!");
		}

		internal GameObject Copy(Transform parent)
		{
			var copy = new GameObject(name + (parent == null ? "(Clone)" : "")) { tag = tag, activeSelf = activeSelf };
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localEulerAngles = transform.localEulerAngles;
			foreach (Component component in components.Where(c => !(c is Transform)))
			{
				Component clone = component.Clone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			foreach (Transform child in transform.children)
				child.gameObject.Copy(copy.transform);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public Renderer renderer => gameObject.renderer;
		public Collider collider => gameObject.collider;
		public Rigidbody rigidbody => gameObject.GetComponent<Rigidbody>();
		public AudioSource audio => gameObject.GetComponent<AudioSource>();
		public ParticleSystem particleSystem => gameObject.GetComponent<ParticleSystem>();

		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
		internal Component Clone() => (Component)MemberwiseClone();
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localEulerAngles;

		/// <summary>Setting the parent keeps the world position, as in Unity.</summary>
		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 world = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = world;
			}
		}

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}

		public Vector3 eulerAngles
		{
			get => parent == null ? localEulerAngles : parent.eulerAngles + localEulerAngles;
			set => localEulerAngles = parent == null ? value : value - parent.eulerAngles;
		}

		public Transform Find(string name) => children.FirstOrDefault(c => c.gameObject.name == name);
		public void Rotate(Vector3 eulerAngles) => localEulerAngles += eulerAngles;
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		/// <summary>Runs the coroutine at once up to its first yield; the engine goes on with it
		/// each frame once its WaitForSeconds has run out.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			var run = new Engine.Routine { owner = this, steps = routine };
			Engine.routines.Add(run);
			Engine.Step(run);
		}

		public static void print(object message) => Console.WriteLine(message);
	}

	public class Renderer : Component { public bool enabled = true; }
	public class Collider : Component { public bool enabled = true; }
	public class ParticleSystem : Component { public bool enableEmission = true; }

	public enum ForceMode { Impulse }

	/// <summary>Keeps the velocity that forces give a body of mass 1; nothing moves it.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public void AddForce(Vector3 force, ForceMode mode) => velocity += force;
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Component
	{
		public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound " + clip);
	}

	public class WaitForSeconds
	{
		public readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public static float time => (float)(Engine.frames * (double)Engine.frameTime);
		public static float deltaTime => Engine.frameTime;
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, max);
	}

	/// <summary>Keeps its values in memory, for as long as the program runs.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		public static int GetInt(string key) => values.TryGetValue(key, out int value) ? value : 0;
		public static void SetInt(string key, int value) => values[key] = value;
		public static void DeleteAll() => values.Clear();
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) => Engine.keysDown.Contains(key);
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static void LoadLevel(int index) => Engine.levelAsked = index;
		public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);

		public static void Quit()
		{
			Console.WriteLine("Application.Quit");
			Engine.quit = true;
		}
	}

	/// <summary>The host's side of the stand-in: loading levels, running frames, pressing keys.</summary>
	public static class Engine
	{
		public const float frameTime = 0.02f;
		public static readonly List<GameObject> scene = new List<GameObject>();
		/// <summary>Builds the objects of the level with the number given; the host sets it.</summary>
		public static Action<int> buildLevel;
		public static bool quit;
		internal static long frames;
		internal static int levelAsked = -1;
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static readonly Dictionary<GameObject, float> doomed = new Dictionary<GameObject, float>();
		internal static readonly List<Routine> routines = new List<Routine>();

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float resumeAt;
		}

		public static void Load(int level)
		{
			foreach (GameObject go in scene.ToList())
				TakeOut(go);
			routines.Clear();
			levelAsked = -1;
			Application.loadedLevel = level;
			buildLevel(level);
		}

		/// <summary>One frame: Start on each new behaviour, then Update, then the coroutines that are
		/// due, then what Destroy and LoadLevel asked for.</summary>
		public static void Frame()
		{
			frames++;
			List<MonoBehaviour> behaviours = scene.Where(g => g.activeInHierarchy)
				.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started && Runs(b)))
			{
				behaviour.started = true;
				Call(behaviour, "Start", null);
			}
			foreach (MonoBehaviour behaviour in behaviours.Where(b => b.started && Runs(b)))
				Call(behaviour, "Update", null);
			foreach (Routine routine in routines.ToList())
				if (Runs(routine.owner) && routine.resumeAt <= Time.time + frameTime / 2)
					Step(routine);
			foreach (GameObject go in doomed.Where(d => d.Value <= Time.time + frameTime / 2).Select(d => d.Key).ToList())
				TakeOut(go);
			routines.RemoveAll(r => !Runs(r.owner));
			keysDown.Clear();
			if (levelAsked >= 0)
				Load(levelAsked);
		}

		public static void Wait(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / frameTime) && !quit; i++)
				Frame();
		}

		/// <summary>The key counts as pressed during the next frame.</summary>
		public static void Press(KeyCode key) => keysDown.Add(key);

		/// <summary>Keeps the object out of the scene, as a prefab that Instantiate copies.</summary>
		public static GameObject Prefab(GameObject go)
		{
			TakeOut(go);
			return go;
		}

		static void TakeOut(GameObject go)
		{
			go.inScene = false;
			scene.Remove(go);
			doomed.Remove(go);
			foreach (Transform child in go.transform.children)
				TakeOut(child.gameObject);
		}

		static bool Runs(MonoBehaviour behaviour) => behaviour.gameObject.inScene && behaviour.gameObject.activeInHierarchy;

		internal static bool Call(MonoBehaviour behaviour, string methodName, object value)
		{
			MethodInfo method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
				return false;
			object[] arguments = method.GetParameters().Length == 0 ? null : new[] { value };
			if (method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, arguments, null) is IEnumerator routine)
				behaviour.StartCoroutine(routine);
			return true;
		}

		internal static void Step(Routine routine)
		{
			if (!routine.steps.MoveNext())
				routines.Remove(routine);
			else
				routine.resumeAt = Time.time + (routine.steps.Current is WaitForSeconds wait ? wait.seconds : 0);
		}
	}
}
