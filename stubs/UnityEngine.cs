// Stand-in for the Unity engine (UnityEngine), which cannot be had here: only the members the game's
// scripts and the other stand-ins call, no physics, rendering or audio output. Host is the stand-in's
// own class, not Unity API: it plays the engine's part of loading scenes and running the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static Object Instantiate(Object original)
		{
			// In this stub the clone is a bare object without the original's components, unlike
			// Unity, which copies them.
			return new GameObject(original.name + "(Clone)");
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform = new Transform();
		internal readonly List<Component> components = new List<Component>();
		bool isActive = true;

		public GameObject(string name)
		{
			this.name = name;
			transform.gameObject = this;
			Host.objects.Add(this);
		}

		public bool activeSelf { get { return isActive; } }
		public bool active { get { return isActive; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			isActive = value;
			foreach (Component component in components.ToArray())
			{
				Host.Sync(component as MonoBehaviour);
			}
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			component.Added();
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component component in components)
			{
				if (component is T)
				{
					return (T)component;
				}
			}
			return null;
		}

		public static GameObject Find(string name)
		{
			return Host.objects.Find(o => o.isActive && o.name == name);
		}

		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component component in components.ToArray())
			{
				Host.Call(component as MonoBehaviour, methodName, value);
			}
		}
	}

	public class Component : Object
	{
		GameObject owner;

		public GameObject gameObject { get { return owner; } internal set { owner = value; } }
		public Transform transform { get { return owner.transform; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T GetComponent<T>() where T : Component
		{
			return owner.GetComponent<T>();
		}

		internal virtual void Added()
		{
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set { isEnabled = value; Host.Sync(this as MonoBehaviour); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, on;

		public void StartCoroutine(IEnumerator routine)
		{
			Host.Resume(routine);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation;
		public Transform parent;

		/// <summary>
		/// In this stub position is a plain field and does not follow the parent, unlike Unity,
		/// where moving a parent moves its children.
		/// </summary>
		public Transform root { get { return parent == null ? this : parent.root; } }
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				GameObject camera = Host.objects.Find(o => o.activeSelf && o.tag == "MainCamera");
				return camera == null ? null : camera.GetComponent<Camera>();
			}
		}
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public float pitch = 1;
		public bool mute;
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			// In this stub only the flag changes and nothing is heard, unlike Unity, which plays
			// the clip.
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class Light : Behaviour
	{
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class Rigidbody : Component
	{
		public Vector3 centerOfMass;
	}

	public class WheelCollider : Component
	{
		public float motorTorque;
		public float steerAngle;
		public float brakeTorque;
	}

	public class Collision
	{
		public Collision(GameObject gameObject)
		{
			this.gameObject = gameObject;
		}

		public GameObject gameObject { get; private set; }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static float Distance(Vector3 a, Vector3 b)
		{
			Vector3 d = a - b;
			return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			return a + (b - a) * Mathf.Clamp(t, 0, 1);
		}
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion Euler(float x, float y, float z)
		{
			return new Quaternion { eulerAngles = new Vector3(x, y, z) };
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Mathf
	{
		public static float Abs(float f)
		{
			return Math.Abs(f);
		}

		public static float Clamp(float value, float min, float max)
		{
			return Math.Max(min, Math.Min(max, value));
		}

		public static float MoveTowards(float current, float target, float maxDelta)
		{
			return Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		// Not Unity API: the address last opened, as nothing is opened here.
		public static string openedURL { get; private set; }

		public static void LoadLevel(string name)
		{
			Host.pending = name;
		}

		public static void OpenURL(string url)
		{
			openedURL = url;
			Console.WriteLine("OpenURL " + url);
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// In this stub values live only in memory for the process, unlike Unity, which saves them
		/// to disk.
		/// </summary>
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0)
		{
			int value;
			return ints.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			ints[key] = value;
		}
	}

	public static class Resources
	{
		// The assets are not here: a blank placeholder, kept out of the scene like a prefab.
		public static Object Load(string path)
		{
			// In this stub a missing asset still gives an object, unlike Unity, which returns
			// null.
			GameObject placeholder = new GameObject(path);
			Host.objects.Remove(placeholder);
			return placeholder;
		}
	}

	public enum KeyCode
	{
		Escape
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static bool GetKeyUp(KeyCode key)
		{
			return keysUp.Contains(key);
		}

		public static float GetAxis(string axisName)
		{
			float value;
			// In this stub the value is returned as set, with no smoothing, unlike Unity's
			// keyboard axes.
			return axes.TryGetValue(axisName, out value) ? value : 0;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	// Not Unity API: the host's side. Scenes are registered by name and built in code; a frame wakes
	// what became active, starts, updates, resumes coroutines, renders and then loads a level asked for.
	public static class Host
	{
		public const float step = 0.02f;
		public static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<KeyValuePair<IEnumerator, float>> routines = new List<KeyValuePair<IEnumerator, float>>();
		internal static string pending;

		public static void Register(string name, Action build)
		{
			scenes[name] = build;
		}

		public static void Load(string name)
		{
			pending = null;
			objects.Clear();
			routines.Clear();
			Application.loadedLevelName = name;
			Action build;
			if (scenes.TryGetValue(name, out build))
			{
				build();
			}
		}

		public static void KeyUp(KeyCode key)
		{
			Input.keysUp.Add(key);
		}

		public static void SetAxis(string axisName, float value)
		{
			Input.axes[axisName] = value;
		}

		// One frame; true when it ended by loading a level.
		public static bool Frame()
		{
			// In this stub every frame lasts exactly step, unlike Unity, where deltaTime varies.
			Time.deltaTime = step;
			Time.time += step;
			foreach (MonoBehaviour script in Scripts())
			{
				if (script.gameObject.activeSelf && !script.awoken)
				{
					script.awoken = true;
					Call(script, "Awake", null);
					Sync(script);
				}
			}
			foreach (MonoBehaviour script in Scripts())
			{
				if (script.on && !script.started)
				{
					script.started = true;
					Call(script, "Start", null);
				}
			}
			foreach (MonoBehaviour script in Scripts())
			{
				if (script.on && script.started)
				{
					Call(script, "Update", null);
				}
			}
			foreach (KeyValuePair<IEnumerator, float> routine in routines.ToArray())
			{
				if (Time.time >= routine.Value && routines.Remove(routine))
				{
					Resume(routine.Key);
				}
			}
			foreach (GameObject o in objects.ToArray())
			{
				Renderer renderer = o.GetComponent<Renderer>();
				// In this stub the message goes to every active object with an enabled Renderer,
				// unlike Unity, which sends it only when a camera sees the object.
				if (o.activeSelf && renderer != null && renderer.enabled)
				{
					o.SendMessage("OnWillRenderObject");
				}
			}
			Input.keysUp.Clear();
			bool loaded = pending != null;
			while (pending != null)
			{
				Load(pending);
			}
			return loaded;
		}

		internal static void Resume(IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				routines.Add(new KeyValuePair<IEnumerator, float>(routine, Time.time + (wait == null ? 0 : wait.seconds)));
			}
		}

		internal static void Sync(MonoBehaviour script)
		{
			if (script == null || !script.awoken)
			{
				return;
			}
			bool on = script.gameObject.activeSelf && script.enabled;
			if (on != script.on)
			{
				script.on = on;
				Call(script, on ? "OnEnable" : "OnDisable", null);
			}
		}

		internal static void Call(MonoBehaviour script, string methodName, object value)
		{
			MethodInfo method = script == null ? null : script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
			{
				return;
			}
			try
			{
				method.Invoke(script, method.GetParameters().Length == 0 ? null : new object[] { value });
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		static List<MonoBehaviour> Scripts()
		{
			List<MonoBehaviour> scripts = new List<MonoBehaviour>();
			foreach (GameObject o in objects.ToArray())
			{
				foreach (Component component in o.components.ToArray())
				{
					if (component is MonoBehaviour)
					{
						scripts.Add((MonoBehaviour)component);
					}
				}
			}
			return scripts;
		}
	}
}
