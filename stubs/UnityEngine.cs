// Stand-in for the Unity engine: only the members the scripts and the start call. It keeps the scene in
// static state and runs frames when the start asks (Time.RunFrame); nothing is drawn.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
	}

	public class GameObject : Object
	{
		// Every object of the scene, in the order it was made.
		internal static List<GameObject> all = new List<GameObject>();

		internal readonly List<Component> components = new List<Component>();
		public Transform transform;
		public bool activeSelf { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			transform = new Transform { gameObject = this };
			all.Add(this);
		}

		/// <summary>
		/// As in the engine, a behaviour on an inactive object wakes when the object is first activated.
		/// </summary>
		public void SetActive(bool value)
		{
			if (activeSelf == value)
			{
				return;
			}
			activeSelf = value;
			foreach (MonoBehaviour b in components.ToArray())
			{
				if (value)
				{
					b.enable();
				}
				else
				{
					b.call("OnDisable");
				}
			}
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			if (activeSelf && component is MonoBehaviour b)
			{
				b.enable();
			}
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
			{
				if (c is T t)
				{
					return t;
				}
			}
			return null;
		}

		/// <summary>
		/// Calls the method on every behaviour that has it, as a button or an animation event does: a text
		/// argument is converted to the parameter's type and optional parameters keep their defaults.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (MonoBehaviour b in components.ToArray())
			{
				MethodInfo method = b.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (method == null)
				{
					continue;
				}
				ParameterInfo[] parameters = method.GetParameters();
				object[] arguments = new object[parameters.Length];
				for (int i = 0; i < parameters.Length; i++)
				{
					Type type = parameters[i].ParameterType;
					if (i > 0 || value == null)
					{
						arguments[i] = parameters[i].HasDefaultValue ? parameters[i].DefaultValue : (type.IsValueType ? Activator.CreateInstance(type) : null);
					}
					else if (value is string text && type != typeof(string))
					{
						arguments[i] = type.IsEnum ? Enum.Parse(type, text) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
					}
					else
					{
						arguments[i] = value;
					}
				}
				method.Invoke(b, arguments);
			}
		}

		public static GameObject Find(string name)
		{
			return all.Find(o => o.activeSelf && o.name == name);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component
	{
		private Transform mParent;
		private readonly List<Transform> children = new List<Transform>();
		public Vector3 localScale;
		public Vector3 position;

		public Transform parent
		{
			get { return mParent; }
			// Setting a parent here only adds this to the new parent's children, so the old parent
			// keeps it and null throws; Unity moves the child and takes null as the scene root.
			set
			{
				mParent = value;
				value.children.Add(this);
			}
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}
	}

	public class MonoBehaviour : Component
	{
		private bool awoken;
		internal bool started;

		internal void enable()
		{
			if (!awoken)
			{
				awoken = true;
				call("Awake");
			}
			call("OnEnable");
		}

		internal void call(string methodName)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (method != null)
			{
				method.Invoke(this, null);
			}
		}

		/// <summary>
		/// An empty body in this stub; Unity stops every coroutine running on this behaviour.
		/// </summary>
		public void StopAllCoroutines()
		{
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public static readonly Vector3 zero = new Vector3(0f, 0f, 0f);

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static float Distance(Vector3 a, Vector3 b)
		{
			return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
		}
	}

	public class Texture : Object
	{
	}

	public class Material : Object
	{
		private readonly Dictionary<int, Texture> textures = new Dictionary<int, Texture>();

		public void SetTexture(int nameID, Texture value)
		{
			textures[nameID] = value;
		}

		public Texture GetTexture(int nameID)
		{
			return textures.TryGetValue(nameID, out Texture texture) ? texture : null;
		}
	}

	public static class Mathf
	{
		public static int Clamp(int value, int min, int max)
		{
			return Math.Clamp(value, min, max);
		}

		public static float Clamp(float value, float min, float max)
		{
			return Math.Clamp(value, min, max);
		}

		public static int RoundToInt(float f)
		{
			return (int)Math.Round(f);
		}
	}

	public static class Time
	{
		public static float deltaTime;

		/// <summary>
		/// Runs one frame of the given length: Start once, then Update, on the behaviours of active objects.
		/// </summary>
		public static void RunFrame(float seconds)
		{
			deltaTime = seconds;
			foreach (GameObject o in GameObject.all.ToArray())
			{
				foreach (MonoBehaviour b in o.components.ToArray())
				{
					if (!o.activeSelf)
					{
						break;
					}
					if (!b.started)
					{
						b.started = true;
						b.call("Start");
					}
					b.call("Update");
				}
			}
		}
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

		public static void LogException(Exception exception)
		{
			Console.WriteLine("Exception: " + exception.Message);
		}
	}

	[AttributeUsage(AttributeTargets.Method)]
	public class ContextMenuAttribute : Attribute
	{
		public ContextMenuAttribute(string itemName)
		{
		}
	}

	public class Collision
	{
	}

	public static class Application
	{
		// The scene that LoadLevel loaded last.
		public static string loadedLevelName;

		/// <summary>
		/// Only prints the script; Unity runs it in the hosting web page.
		/// </summary>
		public static void ExternalEval(string script)
		{
			Console.WriteLine("Page runs: " + script);
		}

		/// <summary>
		/// Only records and prints the name; Unity loads that scene in place of the current one.
		/// </summary>
		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
			Console.WriteLine("Loading scene " + name);
		}
	}
}
