// Stand-in for the Unity engine, the host of these scripts, which is not rebuilt: only the members
// the project calls. Awake, OnEnable, OnDisable and Start are found by name and run as Unity runs
// them; Host is the engine's and the scene's own part, for the example and the tests.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
	public class Object
	{
		private string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// There is one scene and it is never unloaded.
		public static void DontDestroyOnLoad(Object target)
		{
		}
	}

	public class GameObject : Object
	{
		private static List<GameObject> objects = new List<GameObject>();
		private List<Component> components = new List<Component>();

		public string tag = "Untagged";

		public bool activeSelf { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			objects.Add(this);
		}

		internal static List<Component> ActiveComponents
		{
			get { return objects.Where(o => o.activeSelf).SelectMany(o => o.components).ToList(); }
		}

		public static GameObject Find(string name)
		{
			return objects.FirstOrDefault(o => o.activeSelf && o.name == name);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			if (activeSelf)
			{
				component.Enable();
			}
			return component;
		}

		public void SetActive(bool value)
		{
			if (value == activeSelf)
			{
				return;
			}
			activeSelf = value;
			foreach (Component component in components.ToList())
			{
				if (value)
				{
					component.Enable();
				}
				else
				{
					component.Call("OnDisable");
				}
			}
		}

		public void SendMessage(string methodName, object value)
		{
			foreach (Component component in components.ToList())
			{
				component.Call(methodName, value);
			}
		}
	}

	public class Component : Object
	{
		private bool awoken;
		internal bool started;

		public GameObject gameObject { get; internal set; }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public bool CompareTag(string tag)
		{
			return gameObject.tag == tag;
		}

		internal void Enable()
		{
			if (!awoken)
			{
				awoken = true;
				Call("Awake");
			}
			Call("OnEnable");
		}

		// Unity finds the script's messages by name, private ones included.
		internal void Call(string method, params object[] args)
		{
			MethodInfo found = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(m => m.Name == method && m.GetParameters().Length == args.Length);
			if (found != null)
			{
				found.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
		}
	}

	public class MonoBehaviour : Component
	{
	}

	public class ScriptableObject : Object
	{
	}

	public class Camera : Component
	{
		public Rect rect = new Rect(0f, 0f, 1f, 1f);

		public static Camera[] allCameras
		{
			get { return GameObject.ActiveComponents.OfType<Camera>().ToArray(); }
		}
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
		}
	}

	// The device: the host's part sets it.
	public static class Screen
	{
		public static int width;
		public static int height;
		public static float dpi;
	}

	public static class Application
	{
		// Each launch of the stand-in is a new device with empty storage.
		public static string persistentDataPath = Directory.CreateTempSubdirectory("unity-").FullName;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogFormat(string format, params object[] args)
		{
			Console.WriteLine(format, args);
		}
	}

	public static class Mathf
	{
		public static float Sqrt(float f)
		{
			return (float)Math.Sqrt(f);
		}

		public static float Pow(float f, float p)
		{
			return (float)Math.Pow(f, p);
		}
	}

	// Assets are JSON files in Resources/ beside the program, their fields named as Unity
	// serializes them: public fields and private ones marked [SerializeField], base classes included.
	public static class Resources
	{
		public static T Load<T>(string path) where T : Object
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
			if (!File.Exists(file))
			{
				return null;
			}
			JsonSerializerSettings settings = new JsonSerializerSettings { ContractResolver = new SerializedFields() };
			T asset = JsonConvert.DeserializeObject<T>(File.ReadAllText(file), settings);
			asset.name = Path.GetFileName(path);
			return asset;
		}

		private class SerializedFields : DefaultContractResolver
		{
			protected override List<MemberInfo> GetSerializableMembers(Type type)
			{
				List<MemberInfo> fields = new List<MemberInfo>();
				for (Type t = type; t != null; t = t.BaseType)
				{
					fields.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !typeof(Delegate).IsAssignableFrom(f.FieldType)));
				}
				return fields;
			}

			protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
			{
				JsonProperty property = base.CreateProperty(member, memberSerialization);
				property.Writable = true;
				return property;
			}
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class CreateAssetMenuAttribute : Attribute
	{
		public string fileName { get; set; }
		public string menuName { get; set; }
		public int order { get; set; }
	}

	// Not a Unity API: the engine's player loop and what a scene sets up.
	public static class Host
	{
		private static List<Action> messages = new List<Action>();

		// A native plugin's callback reaches the scripts between frames.
		public static void Post(Action message)
		{
			messages.Add(message);
		}

		// One frame: Start for each active component that has not started, then the posted messages.
		public static void Frame()
		{
			foreach (Component component in GameObject.ActiveComponents.Where(c => !c.started))
			{
				component.started = true;
				component.Call("Start");
			}
			List<Action> due = messages;
			messages = new List<Action>();
			due.ForEach(message => message());
		}

		// A scene object: its serialized fields are set before it wakes.
		public static T Create<T>(string name, params (string field, object value)[] fields) where T : Component, new()
		{
			GameObject gameObject = new GameObject(name);
			gameObject.SetActive(false);
			T component = gameObject.AddComponent<T>();
			foreach ((string field, object value) in fields)
			{
				typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, value);
			}
			gameObject.SetActive(true);
			return component;
		}
	}
}
