// Stands in for the Unity engine (not rebuilt here): game objects and their components, and the
// services the scripts call. Nothing is rendered.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public class GameObject
	{
		public string name;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		private bool active = true;

		/// <summary>
		/// A new object joins the scene that is playing.
		/// </summary>
		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			PlayerLoop.objects.Add(this);
		}

		public bool activeSelf => active;

		public void SetActive(bool value)
		{
			active = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public static GameObject Find(string name) => PlayerLoop.objects.Find(o => o.active && o.name == name);
	}

	/// <summary>
	/// The engine's base object. Destroy frees what an object holds; only textures hold anything here.
	/// </summary>
	public class Object
	{
		public static void Destroy(Object obj)
		{
			(obj as Texture2D)?.Free();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		/// <summary>
		/// This object's components of type T, then those of its active children, depth first.
		/// </summary>
		public T[] GetComponentsInChildren<T>() => gameObject.components.OfType<T>()
			.Concat(transform.children.Where(c => c.gameObject.activeSelf).SelectMany(c => c.GetComponentsInChildren<T>())).ToArray();
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		/// <summary>
		/// Calls the script's own method of that name, if it has one, as the engine's messages do.
		/// </summary>
		internal void Send(string message)
		{
			GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)
				?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		internal readonly List<Transform> children = new List<Transform>();

		public void SetParent(Transform parent)
		{
			parent.children.Add(this);
		}

		public Vector3 InverseTransformPoint(Vector3 point) => Quaternion.Inverse(rotation) * (point - position);

		/// <summary>
		/// Turns about the object's own axis by angle radians.
		/// </summary>
		public void RotateAroundLocal(Vector3 axis, float angle)
		{
			rotation = rotation * Quaternion.AngleAxisRadians(angle, axis);
		}
	}

	/// <summary>
	/// The engine's loop, driven by the host: each Frame starts new scripts, hands on the mouse,
	/// runs every active script's Update, then moves time on by one fixed step.
	/// </summary>
	public static class PlayerLoop
	{
		public static List<GameObject> objects = new List<GameObject>();
		private static MonoBehaviour[] pressed = new MonoBehaviour[0];

		public static void NewScene()
		{
			objects = new List<GameObject>();
			pressed = new MonoBehaviour[0];
			Input.held = false;
		}

		/// <summary>
		/// The components of type T on the scene's active objects, in the order the objects were made.
		/// </summary>
		internal static List<T> Active<T>() => objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToList();

		public static void Frame()
		{
			foreach (MonoBehaviour script in Active<MonoBehaviour>().Where(s => !s.started))
			{
				script.started = true;
				script.Send("Start");
			}
			if (Input.down)
			{
				RaycastHit hit;
				pressed = Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit) ? hit.collider.gameObject.components.OfType<MonoBehaviour>().ToArray() : new MonoBehaviour[0];
				Send(pressed, "OnMouseDown");
			}
			else if (Input.held)
			{
				Send(pressed, "OnMouseDrag");
			}
			if (Input.up)
			{
				Send(pressed, "OnMouseUp");
			}
			Send(Active<MonoBehaviour>(), "Update");
			Input.down = false;
			Input.up = false;
			Time.realtime += Time.deltaTime;
		}

		private static void Send(IEnumerable<MonoBehaviour> scripts, string message)
		{
			foreach (MonoBehaviour script in scripts)
			{
				script.Send(message);
			}
		}

		public static void Press(float x, float y)
		{
			Move(x, y);
			Input.down = true;
			Input.held = true;
		}

		public static void Move(float x, float y)
		{
			Input.mousePosition = new Vector3(x, y, 0);
		}

		public static void Release()
		{
			Input.up = true;
			Input.held = false;
		}

		/// <summary>
		/// A click reaches the button's listeners only while the button is shown.
		/// </summary>
		public static void Click(UI.Button button)
		{
			if (button.gameObject.activeSelf)
			{
				button.onClick.Invoke();
			}
		}

		public static void Quit()
		{
			Send(Active<MonoBehaviour>(), "OnApplicationQuit");
		}
	}

	/// <summary>
	/// Every frame lasts one fixed step, so a round of 60 s plays at once.
	/// </summary>
	public static class Time
	{
		internal static double realtime;

		public static float deltaTime => 0.02f;
		public static float realtimeSinceStartup => (float)realtime;
	}

	public static class Input
	{
		internal static bool down;
		internal static bool up;
		internal static bool held;

		public static Vector3 mousePosition { get; internal set; }

		public static bool GetMouseButtonDown(int button) => button == 0 && down;
		public static bool GetMouseButtonUp(int button) => button == 0 && up;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}
	}

	public static class Application
	{
		/// <summary>
		/// The user's own data folder for the game, made on first use: Program under XDG_DATA_HOME
		/// (~/.local/share) on Linux, under the local application data on Windows.
		/// </summary>
		public static string persistentDataPath => System.IO.Directory.CreateDirectory(System.IO.Path.Combine(
			Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Program")).FullName;
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// The scripts set no preference, so there is nothing to write.
		/// </summary>
		public static void Save()
		{
		}
	}

	public static class JsonUtility
	{
		private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
		public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
	}

	public class HideInInspector : Attribute
	{
	}
}
