// Stand-in for the Unity engine's frame loop and services, written from what the game's scripts
// call plus what a host needs to run them. Unity is not rebuilt: there is no rendering, sound or
// collision detection. The host fills Application.scenes, sets Screen and Input, delivers contacts
// as OnCollisionEnter and OnTriggerEnter messages, and calls Engine.Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> doomed = new List<Object>();
		static List<(float due, int frame, MonoBehaviour owner, IEnumerator routine)> routines = new List<(float, int, MonoBehaviour, IEnumerator)>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static float fixedStepTime;
		static int frame;

		// Takes an object out of the scene, as a prefab asset: it gets no messages and is not found.
		public static void Prefab(GameObject g)
		{
			objects.Remove(g);
			foreach (Transform child in g.transform)
				Prefab(child.gameObject);
		}

		// Empties the scene and the engine's state, as at a new start of the program.
		public static void Reset()
		{
			objects.Clear();
			routines.Clear();
			Time.timeScale = 1;
			Time.time = fixedStepTime = 0;
			PlayerPrefs.DeleteAll();
			Input.Clear();
			Application.asked.Clear();
			Application.loadedLevelName = Application.pending = null;
		}

		internal static object Send(Component c, string name, params object[] args)
		{
			Type type = c.GetType();
			if (!methods.TryGetValue((type, name), out MethodInfo m))
			{
				for (Type t = type; m == null && t != null; t = t.BaseType)
					m = t.GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				methods[(type, name)] = m;
			}
			if (m == null)
				return null;
			try
			{
				return m.Invoke(c, m.GetParameters().Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				return null;
			}
		}

		internal static void Resume(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext())
				routines.Add((Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0), frame, owner, routine));
		}

		internal static bool Live(Component c)
		{
			return !c.destroyed && c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled);
		}

		// Sends a message to every live component; a behaviour gets Start before anything else.
		static void Each(string name, params object[] args)
		{
			foreach (Component c in objects.ToList().SelectMany(g => g.components.ToList()))
			{
				if (!Live(c))
					continue;
				if (c is Behaviour b && !b.started)
				{
					b.started = true;
					Send(c, "Start");
				}
				Send(c, name, args);
			}
		}

		// Runs one frame of dt real seconds, in Unity's order.
		public static void Frame(float dt)
		{
			frame++;
			GUI.drawn.Clear();
			Gizmos.drawn.Clear();
			Graphics.blits.Clear();
			float now = Time.time + dt * Time.timeScale;
			while (fixedStepTime + Time.fixedDeltaTime <= now)
			{
				Time.time = fixedStepTime += Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Each("FixedUpdate");
			}
			Time.time = now;
			Time.deltaTime = dt * Time.timeScale;
			Each("Update");
			foreach (var r in routines.Where(r => r.due <= Time.time && r.frame < frame).ToList())
			{
				routines.Remove(r);
				if (!r.owner.destroyed && r.owner.gameObject.activeInHierarchy)
					Resume(r.owner, r.routine);
			}
			Each("OnGUI");
			foreach (Camera cam in objects.ToList().SelectMany(g => g.components.OfType<Camera>()).Where(Live).ToList())
				foreach (Component c in cam.gameObject.components.ToList().Where(Live))
					Send(c, "OnRenderImage", new RenderTexture(), new RenderTexture());
			Each("OnDrawGizmos");
			foreach (Object o in doomed.ToList())
				Object.DestroyImmediate(o);
			doomed.Clear();
			Input.Press(KeyCode.None);
			if (Application.pending != null)
			{
				foreach (GameObject g in objects.ToList())
					Object.DestroyImmediate(g);
				routines.Clear();
				Application.loadedLevelName = Application.pending;
				Application.pending = null;
				Application.scenes[Application.loadedLevelName]();
			}
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1;
	}

	public static class Application
	{
		// The build settings' scene list: each name with the code that builds that scene.
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static string loadedLevelName { get; internal set; }
		internal static string pending;
		// What the scripts asked of the host: "Quit", or "OpenURL " and the address.
		public static List<string> asked = new List<string>();

		// Loads the scene at the end of the frame.
		public static void LoadLevel(string name)
		{
			if (!scenes.ContainsKey(name))
				throw new ArgumentException("Scene '" + name + "' is not in the build settings.");
			pending = name;
		}

		public static void Quit() { asked.Add("Quit"); }
		public static void OpenURL(string url) { asked.Add("OpenURL " + url); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, int> values = new Dictionary<string, int>();
		public static int GetInt(string key) { return values.TryGetValue(key, out int v) ? v : 0; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public enum KeyCode { None = 0, Escape = 27 }

	// The host sets the tilt and axes, and presses a key for one frame.
	public static class Input
	{
		public static Vector3 acceleration;
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		static KeyCode down;
		public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : 0; }
		public static void SetAxis(string name, float value) { axes[name] = value; }
		public static bool GetKeyDown(KeyCode key) { return down == key; }
		public static void Press(KeyCode key) { down = key; }
		internal static void Clear() { down = KeyCode.None; axes.Clear(); acceleration = Vector3.zero; }
	}

	public static class Screen
	{
		public static int width = 800;
		public static int height = 480;
	}

	public static class Debug
	{
		// The player's log is not shown; the message goes to .NET's debug output.
		public static void Log(object message) { System.Diagnostics.Debug.WriteLine(message); }
	}

	public static class SystemInfo
	{
		public static bool supportsImageEffects = true;
	}

	public class Texture : Object
	{
		public int width = 64;
		public int height = 64;
	}

	public class RenderTexture : Texture { }

	public class Shader : Object
	{
		public bool isSupported = true;
	}

	public class Material : Object
	{
		public Shader shader;
		Dictionary<string, object> properties = new Dictionary<string, object>();
		public Material(Shader shader) { this.shader = shader; }
		public void SetTexture(string name, Texture value) { properties[name] = value; }
		public void SetFloat(string name, float value) { properties[name] = value; }
		public Texture GetTexture(string name) { return properties.TryGetValue(name, out object v) ? (Texture)v : null; }
		public float GetFloat(string name) { return properties.TryGetValue(name, out object v) ? (float)v : 0; }
	}

	// Nothing is drawn: each draw call is kept for the frame, for the host to show.
	public static class GUI
	{
		public static List<(Rect position, Texture image)> drawn = new List<(Rect, Texture)>();
		public static void DrawTexture(Rect position, Texture image) { drawn.Add((position, image)); }
	}

	public static class Gizmos
	{
		public static Color color;
		public static List<(Vector3 center, float radius, Color color)> drawn = new List<(Vector3, float, Color)>();
		public static void DrawSphere(Vector3 center, float radius) { drawn.Add((center, radius, color)); }
	}

	public static class Graphics
	{
		public static List<(RenderTexture source, RenderTexture dest, Material mat)> blits = new List<(RenderTexture, RenderTexture, Material)>();
		public static void Blit(RenderTexture source, RenderTexture dest, Material mat) { blits.Add((source, dest, mat)); }
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get { return Engine.objects.Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && Engine.Live(c)); }
		}
	}

	public class GUITexture : Behaviour { public Rect pixelInset; }

	public class GUIText : Behaviour
	{
		public Vector2 pixelOffset;
		public int fontSize;
	}

	public class Animator : Behaviour
	{
		Dictionary<string, bool> values = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) { values[name] = value; }
		public bool GetBool(string name) { return values.TryGetValue(name, out bool v) && v; }
	}

	public class Animation : Behaviour
	{
		string clip;
		public void CrossFade(string animation) { clip = animation; }
		public bool IsPlaying(string name) { return clip == name; }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class AudioSource : Behaviour { }

	public class ParticleEmitter : Component { }

	public struct RaycastHit { }

	public class Collider : Component { }

	public class Collision
	{
		public GameObject gameObject;
		public Collision(GameObject other) { gameObject = other; }
	}

	// Moves its object by its velocity in fixed steps; forces act on a mass of 1.
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		public bool useGravity = true;

		public void AddRelativeForce(float x, float y, float z) { velocity += transform.rotation * new Vector3(x, y, z) * Time.fixedDeltaTime; }
		public void AddForceAtPosition(Vector3 force, Vector3 position) { velocity += force * Time.fixedDeltaTime; }

		void FixedUpdate()
		{
			if (isKinematic)
				return;
			if (useGravity)
				velocity += new Vector3(0, -9.81f, 0) * Time.deltaTime;
			transform.position += velocity * Time.deltaTime;
		}
	}

	// Drives its object straight toward its destination at its speed.
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public Vector3 destination;
		public float remainingDistance { get { return Vector3.Distance(transform.position, destination); } }

		void Update()
		{
			Vector3 way = destination - transform.position;
			float step = speed * Time.deltaTime;
			transform.position = way.magnitude <= step ? destination : transform.position + way.normalized * step;
		}
	}
}
