// Stand-in for the Unity engine (UnityEngine and its UI, SceneManagement, Networking and Events
// parts), written from what the game's scripts, the example start and the tests call. It is not
// the engine: it keeps the scene's objects and the values the scripts set, runs the frames and
// writes what would be heard or sent to the log; it draws, simulates and plays nothing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			var copy = new GameObject(original.name + "(Clone)");
			foreach (var c in original.components)
				copy.components.Add(c.copy_to(copy));
			copy.transform.rotation = rotation;
			return copy;
		}

		public static void Destroy(Object obj, float t)
		{
			engine.doomed.Add(((GameObject)obj, Time.time + t));
		}
	}

	/// <summary>
	/// The host's side of the engine: the build list, what each scene holds and the frame loop.
	/// </summary>
	public static class engine
	{
		public static readonly List<string> scenes = new List<string>();
		public static Action<string> build;
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(GameObject obj, float at)> doomed = new List<(GameObject, float)>();
		internal static string loading;
		internal static Scene active;

		/// <summary>
		/// Runs one frame: a scene asked for since the last frame is loaded first, then objects
		/// whose time is up are removed, then each new behaviour starts and every live one updates.
		/// </summary>
		public static void frame(float seconds)
		{
			if (loading != null)
			{
				objects.Clear();
				doomed.Clear();
				active = new Scene { name = loading, buildIndex = scenes.IndexOf(loading) };
				loading = null;
				build(active.name);
			}
			Time.deltaTime = seconds;
			Time.time += seconds;
			foreach (var d in doomed.Where(d => d.at <= Time.time).ToList())
			{
				doomed.Remove(d);
				remove(d.obj);
			}
			var live = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.live).ToList();
			foreach (var b in live.Where(b => !b.started))
			{
				b.started = true;
				b.call("Start");
			}
			foreach (var b in live.Where(b => b.live))
				b.call("Update");
		}

		static void remove(GameObject obj)
		{
			obj.transform.SetParent(null);
			foreach (var child in obj.transform.children.ToList())
				remove(child.gameObject);
			objects.Remove(obj);
		}
	}

	public class GameObject : Object
	{
		public readonly Transform transform;
		public readonly List<Component> components = new List<Component>();
		public bool activeSelf = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			engine.objects.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value) { activeSelf = value; }

		public static GameObject Find(string name) => engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

		public T GetComponentInChildren<T>() where T : class =>
			GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

		/// <summary>
		/// Calls the method of that name, public or not, on every script of this object.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (var b in components.OfType<MonoBehaviour>().ToList())
				b.call(methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

		internal Component copy_to(GameObject owner)
		{
			var c = (Component)MemberwiseClone();
			c.gameObject = owner;
			return c;
		}
	}

	public class Transform : Component
	{
		public Quaternion rotation;
		public Transform parent;
		public readonly List<Transform> children = new List<Transform>();

		public void SetParent(Transform p)
		{
			parent?.children.Remove(this);
			parent = p;
			p?.children.Add(this);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		internal bool live => enabled && gameObject.activeInHierarchy;

		/// <summary>
		/// An exception in a script is logged and the frame goes on, as in the engine.
		/// </summary>
		internal void call(string method, params object[] args)
		{
			var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try { m?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : args, null); }
			catch (Exception e) { Debug.Log(e.GetType().Name + " in " + GetType().Name + "." + method + ": " + e.Message); }
		}
	}

	public struct AnimatorStateInfo { }

	public class StateMachineBehaviour : Object
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	public class Animator : Behaviour
	{
		public readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
		public readonly List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();

		public void SetInteger(string name, int value) { parameters[name] = value; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public float GetFloat(string name) => parameters.GetValueOrDefault(name);
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		public float volume = 1;

		public void Play() { PlayOneShot(clip); }

		public void PlayOneShot(AudioClip c)
		{
			Debug.Log("sound " + c?.name + " from " + gameObject.name + (mute ? ", muted" : ", volume " + volume));
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}

	public class MeshRenderer : Renderer { }

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class MeshCollider : Collider { }

	public class Sprite : Object { }
	public class Material : Object { }
	public class AudioClip : Object { }

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		/// <summary>
		/// Reads Resources/name.txt beside the program; null when there is none.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);

		public override string ToString() => "(" + x + ", " + y + ", " + z + ")";
	}

	/// <summary>
	/// Keeps the angles it was made from: nothing here turns rotations into one another.
	/// </summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion identity => default;

		public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
	}

	public static class Mathf
	{
		public static float Round(float f) => MathF.Round(f);
		public static float Ceil(float f) => MathF.Ceiling(f);
		public static float Floor(float f) => MathF.Floor(f);
		public static float Abs(float f) => MathF.Abs(f);
		public static int Max(int a, int b) => Math.Max(a, b);
	}

	public static class Time
	{
		public static float deltaTime;
		public static float time;
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		public static Vector3 acceleration;
		public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();

		public static bool GetKey(KeyCode key) => held.Contains(key);
	}

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English,
		Estonian, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese,
		Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak,
		Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional,
		Unknown
	}

	public static class Application
	{
		public static string persistentDataPath = Directory.CreateDirectory(
			Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "maze")).FullName;
		public static bool has_quit;

		/// <summary>
		/// The UI culture's English name, or its parent's ("Chinese (Simplified)" is ChineseSimplified).
		/// </summary>
		public static SystemLanguage systemLanguage
		{
			get
			{
				for (var c = CultureInfo.CurrentUICulture; c.Name != ""; c = c.Parent)
					if (Enum.TryParse(new string(c.EnglishName.Where(char.IsLetter).ToArray()), out SystemLanguage l))
						return l;
				return SystemLanguage.Unknown;
			}
		}

		public static void Quit() { has_quit = true; }
	}

	public static class Caching
	{
		public static bool CleanCache() => true;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier => File.ReadAllText("/etc/machine-id").Trim();
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}
}

namespace UnityEngine.UI
{
	public class Text : Component { public string text; }
	public class Image : Component { public Sprite sprite; }
	public class Scrollbar : Component { public float value; }
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single }

	public struct Scene
	{
		public string name;
		public int buildIndex;
	}

	public static class SceneManager
	{
		/// <summary>
		/// The scene is loaded at the start of the next frame; one not in the build list is not.
		/// </summary>
		public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
		{
			if (engine.scenes.Contains(sceneName))
				engine.loading = sceneName;
			else
				Debug.Log("Scene '" + sceneName + "' couldn't be loaded: it is not in the build list");
		}

		public static Scene GetActiveScene() => engine.active;
	}
}

namespace UnityEngine.Networking
{
	/// <summary>
	/// There is no network here: Send writes the GET it would send to the log.
	/// </summary>
	public class UnityWebRequest
	{
		public string url;

		public UnityWebRequest(string url) { this.url = url; }

		public void Send() { Debug.Log("GET " + url); }
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
}
