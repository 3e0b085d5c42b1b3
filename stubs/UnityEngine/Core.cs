// Stand-in for the Unity engine (UnityEngine): objects, components and their messages, the screen,
// the application, saved settings and the log. Only what the project's scripts call; the example and
// the tests play the engine's part and send Start, Update and OnClick themselves.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }
	}

	public class GameObject : Object
	{
		static readonly List<GameObject> all = new List<GameObject>();

		readonly List<Component> components = new List<Component>();

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			transform = AddComponent<Transform>();
			all.Add(this);
		}

		public Transform transform { get; }

		public GameObject gameObject => this;

		public bool activeSelf { get; private set; } = true;

		/// <summary>
		/// Only activeSelf is checked here, so an object under an inactive parent can still be
		/// found; Unity's Find skips objects that are not active in the hierarchy.
		/// </summary>
		public static GameObject Find(string name) => all.Find(g => g.activeSelf && g.name == name);

		/// <summary>
		/// No OnEnable or OnDisable is sent here, unlike Unity.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;

		/// <summary>Adds the component and runs its Awake, as the engine does.</summary>
		public Component AddComponent(Type type)
		{
			var component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			component.Send("Awake", null);
			return component;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

		/// <summary>This object's components first, then its children's, depth first.</summary>
		public T[] GetComponentsInChildren<T>() where T : class =>
			components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();

		public T GetComponentInChildren<T>() where T : class => GetComponentsInChildren<T>().FirstOrDefault();

		public T GetComponentInParent<T>() where T : class => GetComponent<T>() ?? transform.parent?.gameObject.GetComponentInParent<T>();

		/// <summary>Calls the method of that name, private or public, on every MonoBehaviour here.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			// A method that no behaviour has is skipped silently here; Unity's SendMessage by
			// default logs an error when there is no receiver.
			foreach (var behaviour in components.OfType<MonoBehaviour>().ToArray())
			{
				behaviour.Send(methodName, value);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

		public T[] GetComponentsInChildren<T>() where T : class => gameObject.GetComponentsInChildren<T>();

		public T GetComponentInChildren<T>() where T : class => gameObject.GetComponentInChildren<T>();

		public T GetComponentInParent<T>() where T : class => gameObject.GetComponentInParent<T>();

		internal void Send(string methodName, object value)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();

		Transform mParent;

		public Transform parent
		{
			get => mParent;
			set
			{
				mParent?.children.Remove(this);
				mParent = value;
				value?.children.Add(this);
			}
		}

		public Vector3 localPosition { get; set; }

		/// <summary>
		/// Matches only a direct child's name; Unity's Transform.Find also takes a path such as
		/// "a/b".
		/// </summary>
		public Transform Find(string name) => children.Find(c => c.gameObject.name == name);
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour { }

	public class BoxCollider : Behaviour { }

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public static class Mathf
	{
		public static int FloorToInt(float f) => (int)Math.Floor(f);

		public static int Max(int a, int b) => Math.Max(a, b);
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1280;

		public static int height { get; private set; } = 720;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	public static class Application
	{
		/// <summary>The folder of the running program.</summary>
		public static string dataPath => AppContext.BaseDirectory.TrimEnd('/', '\\');

		public static string streamingAssetsPath => dataPath + "/StreamingAssets";

		public static string persistentDataPath => dataPath + "/persistent";

		public static event Action quitting;

		public static void Quit() => quitting?.Invoke();
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	/// <summary>Kept in memory for the life of the process.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out int value) ? value : defaultValue;

		public static void SetInt(string key, int value) => ints[key] = value;

		public static void Save() { }
	}

	public class RequireComponent : Attribute
	{
		public RequireComponent(Type type) { }
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	public class ExecuteInEditMode : Attribute { }
}
