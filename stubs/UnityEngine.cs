// Plain stand-in for the Unity engine (a host program, not served by any registry): only the
// UnityEngine members that src/, the example and the tests call, and a small frame loop,
// Engine.Step. It plays, draws and simulates nothing, but runs the scripts as Unity would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<(float time, Object owner, Action run)> calls = new List<(float, Object, Action)>();

		internal static void Later(float delay, Object owner, Action run) => calls.Add((Time.time + delay, owner, run));

		internal static void EndScene()
		{
			foreach (GameObject g in objects) g.destroyed = true;
			objects.Clear();
			calls.Clear();
		}

		/// <summary>
		/// One frame: Start once, Update, the calls whose time has come (those of destroyed objects
		/// dropped), then OnGUI; then Time.time advances by deltaTime scaled by Time.timeScale.
		/// </summary>
		public static void Step(float deltaTime)
		{
			GUI.drawn.Clear();
			List<MonoBehaviour> live = Live();
			foreach (MonoBehaviour b in live.Where(b => !b.started)) { b.started = true; b.Call("Start"); }
			foreach (MonoBehaviour b in live.Where(b => b.Live)) b.Call("Update");
			var due = calls.Where(c => c.time <= Time.time).OrderBy(c => c.time).ToList();
			calls.RemoveAll(c => c.time <= Time.time);
			foreach (var c in due) if (c.owner == null || c.owner) c.run();
			foreach (MonoBehaviour b in Live()) b.Call("OnGUI");
			Time.time += deltaTime * Time.timeScale;
		}

		static List<MonoBehaviour> Live() => objects.SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.Live).ToList();
	}

	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }
		internal virtual bool Destroyed => destroyed;

		public static implicit operator bool(Object o) => o != null && !o.Destroyed;

		public static void Destroy(Object obj, float t = 0) => Engine.Later(t, null, () =>
		{
			obj.destroyed = true;
			Engine.objects.Remove(obj as GameObject);
		});
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;
		GameObject parent => transform.parent?.gameObject;
		internal override bool Destroyed => destroyed || parent != null && parent.Destroyed;
		internal bool Live => !Destroyed && activeSelf && (parent == null || parent.Live);

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		/// <summary>
		/// This searches inactive children too, depth first, with the object's own match taking
		/// precedence, unlike Unity, which skips inactive objects.
		/// </summary>
		public T GetComponentInChildren<T>() where T : class
		{
			T c = GetComponent<T>();
			foreach (Transform child in transform) c = c ?? child.gameObject.GetComponentInChildren<T>();
			return c;
		}

		/// <summary>
		/// This only sets the flag, unlike Unity, which also calls OnEnable or OnDisable.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		internal override bool Destroyed => destroyed || gameObject.Destroyed;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() where T : class => gameObject.GetComponentInChildren<T>();
	}

	public class Transform : Component, IEnumerable
	{
		Transform p;
		readonly List<Transform> children = new List<Transform>();
		/// <summary>
		/// These are plain fields: a child's position does not follow its parent, and forward stays
		/// (0, 0, 1) whatever the rotation, unlike in Unity.
		/// </summary>
		public Vector3 position, forward = new Vector3(0, 0, 1);
		public Quaternion rotation;

		public Transform parent
		{
			get => p;
			set { p?.children.Remove(this); p = value; p?.children.Add(this); }
		}

		public Transform Find(string n) => children.FirstOrDefault(c => c.name == n);
		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		internal bool Live => enabled && gameObject.Live;

		/// <summary>Calls a method of the script by name, as Unity does for Start, Update and Invoke.</summary>
		internal void Call(string method) =>
			GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);

		public void Invoke(string methodName, float time) => Engine.Later(time, this, () => Call(methodName));

		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			Engine.Later(time, this, () => { Call(methodName); InvokeRepeating(methodName, repeatRate, repeatRate); });

		/// <summary>
		/// Here the coroutine keeps running while its object is inactive and stops only when the
		/// object is destroyed, unlike Unity; nothing is returned to stop it with.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
				Engine.Later((routine.Current as WaitForSeconds)?.seconds ?? 0, this, () => StartCoroutine(routine));
		}

		public static void print(object message) => Console.WriteLine(message);
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public static class Time
	{
		public static float time;
		public static float timeScale = 1;
	}

	public static class Application
	{
		public static int loadedLevel;

		/// <summary>Ends the current scene: every object destroyed, every pending call dropped.</summary>
		public static void LoadLevel(int index)
		{
			// None of the new level's objects are created here, unlike Unity's scene load.
			Engine.EndScene();
			loadedLevel = index;
			Console.WriteLine("Level " + index + " loaded");
		}

		public static void Quit() => Console.WriteLine("Application quits");
		public static void OpenURL(string url) => Console.WriteLine("Open URL " + url);
	}

	public static class Screen
	{
		public static int width => 1200;
		public static int height => 800;
	}

	public static class GUI
	{
		public static Color backgroundColor;
		/// <summary>What Button and DrawTexture drew in the current frame.</summary>
		public static readonly List<Rect> drawn = new List<Rect>();

		/// <summary>
		/// This never reports a click, unlike Unity, which returns true when the button is clicked.
		/// </summary>
		public static bool Button(Rect position, string text)
		{
			drawn.Add(position);
			return false;
		}

		public static void DrawTexture(Rect position, Texture image) => drawn.Add(position);
	}

	public class Camera : Behaviour
	{
		public static Camera main { get; } = new Camera();

		/// <summary>A fixed projection: the world origin at the screen's centre, 10 pixels a unit, y up.</summary>
		public Vector3 WorldToScreenPoint(Vector3 p) => new Vector3(Screen.width / 2 + p.x * 10, Screen.height / 2 + p.y * 10, p.z);
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		/// <summary>From min to max, max excluded; min for an empty range.</summary>
		public static int Range(int min, int max) => max > min ? random.Next(min, max) : min;
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static float Distance(Vector3 a, Vector3 b) => (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public override string ToString() => $"({x:0.0}, {y:0.0}, {z:0.0})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public static Color red => new Color { r = 1, a = 1 };
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
	}

	public class HideInInspector : Attribute { }
	public class Texture : Object { }

	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name) => this.name = name;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, minDistance = 1;
		public void Play() => Console.WriteLine("Sound " + clip.name);
		public void PlayOneShot(AudioClip clip, float volumeScale) => Console.WriteLine("Sound " + clip.name);
	}

	public class Animation : Behaviour
	{
		readonly HashSet<string> playing = new HashSet<string>();
		/// <summary>
		/// Clips started here keep playing together and any name is accepted, unlike Unity, where
		/// Play stops other clips in the same layer by default.
		/// </summary>
		public void Play(string animation) => playing.Add(animation);
		public void Stop(string name) => playing.Remove(name);
		public bool IsPlaying(string name) => playing.Contains(name);
	}

	public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }
	public enum ForceMode { Impulse = 1 }

	public class Rigidbody : Component
	{
		public bool useGravity = true;
		public RigidbodyConstraints constraints;
		/// <summary>
		/// The force is ignored here, whereas Unity would push the body.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode) { }
	}

	public class CapsuleCollider : Component
	{
		public int direction = 1;
		public float radius = 0.5f, height = 2;
	}

	public class SkinnedMeshRenderer : Behaviour { }
	public class NavMeshAgent : Behaviour { }
	public class Animator : Behaviour { }
}
