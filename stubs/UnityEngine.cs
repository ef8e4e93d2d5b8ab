// Stand-in for the Unity engine: only the members that the scripts, the example host and the
// tests call, doing their plain work in memory. Nothing is drawn; the engine is not rebuilt.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Clones a GameObject with its children and their components into the scene at that pose.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = Clone((GameObject)original);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		static GameObject Clone(GameObject original)
		{
			GameObject copy = new GameObject(original.name) { tag = original.tag };
			copy.SetActive(original.activeSelf);
			copy.transform.position = original.transform.position;
			copy.transform.rotation = original.transform.rotation;
			foreach (Component c in original.components)
			{
				if (!(c is Transform))
				{
					Component componentCopy = (Component)c.MemberwiseClone();
					componentCopy.gameObject = copy;
					copy.components.Add(componentCopy);
				}
			}
			foreach (Transform child in original.transform.children)
			{
				Clone(child.gameObject).transform.parent = copy.transform;
			}
			return copy;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public Transform transform;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			World.objects.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		/// <summary>
		/// The first active object in the scene with that name, or null.
		/// </summary>
		public static GameObject Find(string name)
		{
			return World.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		/// <summary>
		/// Calls the method of that name, public or not, on each behaviour of this object.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
			{
				MethodInfo m = b.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
				m?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
			}
		}

		internal IEnumerable<GameObject> Hierarchy()
		{
			return transform.children.SelectMany(c => c.gameObject.Hierarchy()).Prepend(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}
	}

	public class MonoBehaviour : Component
	{
		/// <summary>
		/// Runs the routine at once up to its first yield; World.Run resumes it from then on.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { routine = routine };
			World.Resume(c);
			return c;
		}
	}

	public class Coroutine
	{
		internal IEnumerator routine;
		internal float resumeAt;
		internal int frame;
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// The scene's objects and the frame loop, the part of the engine that the host drives.
	/// </summary>
	public static class World
	{
		public const float frameTime = 0.01f;
		public static List<GameObject> objects = new List<GameObject>();
		public static int frame;
		static List<Coroutine> coroutines = new List<Coroutine>();

		public static float time
		{
			get { return frame * frameTime; }
		}

		/// <summary>
		/// Empties the scene for a new one; game time goes on.
		/// </summary>
		public static void Clear()
		{
			objects.Clear();
			coroutines.Clear();
		}

		internal static void Resume(Coroutine c)
		{
			coroutines.Remove(c);
			if (c.routine.MoveNext())
			{
				c.resumeAt = time + (c.routine.Current is WaitForSeconds w ? w.seconds : 0);
				c.frame = frame;
				coroutines.Add(c);
			}
		}

		/// <summary>
		/// Runs frames of frameTime for that much game time: Update on each active object's
		/// behaviours, then each coroutine that is due.
		/// </summary>
		public static void Run(float seconds)
		{
			for (int n = (int)Math.Round(seconds / frameTime); n > 0; n--)
			{
				frame++;
				foreach (GameObject g in objects.Where(g => g.activeInHierarchy).ToArray())
				{
					g.SendMessage("Update");
				}
				foreach (Coroutine c in coroutines.Where(c => c.frame < frame && time + 0.0001f >= c.resumeAt).ToArray())
				{
					Resume(c);
				}
			}
		}
	}

	public class Renderer : Component
	{
		Material[] shared = new Material[0];

		/// <summary>
		/// Get returns a copy; set replaces the materials.
		/// </summary>
		public Material[] materials
		{
			get { return (Material[])shared.Clone(); }
			set { shared = (Material[])value.Clone(); }
		}
	}

	public class Material : Object
	{
	}

	public class Collider : Component
	{
	}

	public record struct Vector3(float x, float y, float z);

	public record struct Quaternion(float x, float y, float z, float w)
	{
		public static Quaternion identity = new Quaternion(0, 0, 0, 1);
	}

	public record struct Color(float r, float g, float b, float a = 1);

	public static class PlayerPrefs
	{
		static Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0)
		{
			return values.TryGetValue(key, out int value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}

		public static void DeleteAll()
		{
			values.Clear();
		}
	}

	public static class Resources
	{
		static Dictionary<string, Object> prefabs = new Dictionary<string, Object>();

		/// <summary>
		/// Registers a prefab under its path and takes it out of the scene.
		/// </summary>
		public static void Add(string path, GameObject prefab)
		{
			World.objects.RemoveAll(prefab.Hierarchy().Contains);
			prefabs[path] = prefab;
		}

		public static Object Load(string path)
		{
			return prefabs.GetValueOrDefault(path);
		}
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
		public static bool hasQuit;

		public static void OpenURL(string url)
		{
			Console.WriteLine("URL opened: " + url);
		}

		public static void Quit()
		{
			hasQuit = true;
			Console.WriteLine("Application quit");
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public enum KeyCode
	{
		None,
		Escape
	}

	public static class Input
	{
		static KeyCode released;
		static int releasedFrame = -1;

		/// <summary>
		/// The key reads as released in the next frame only.
		/// </summary>
		public static void Release(KeyCode key)
		{
			released = key;
			releasedFrame = World.frame + 1;
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return key == released && World.frame == releasedFrame;
		}
	}

	/// <summary>
	/// Sign-in stand-in: the local user is signed in on the next frame, as a real sign-in answers
	/// later, and the leaderboard is only printed.
	/// </summary>
	public static class Social
	{
		public static LocalUser localUser = new LocalUser();

		public static void ShowLeaderboardUI()
		{
			Console.WriteLine("Leaderboard shown");
		}
	}

	public class LocalUser
	{
		public void Authenticate(Action<bool> callback)
		{
			World.Resume(new Coroutine { routine = SignIn(callback) });
		}

		IEnumerator SignIn(Action<bool> callback)
		{
			yield return null;
			Console.WriteLine("Signed in");
			callback(true);
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
		public Color color;
	}

	public class Slider : Component
	{
		public float value;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>
		/// The scenes themselves are not written: this prints the index that would load.
		/// </summary>
		public static void LoadScene(int sceneBuildIndex)
		{
			Console.WriteLine("Scene loaded: " + sceneBuildIndex);
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour
	{
	}
}
