// Stand-in for the Unity engine: the members that the scripts call, and the few that the host
// (the start and the tests) needs to feed input and run frames. GUI prints text.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		internal bool dontDestroyOnLoad;

		/// <summary>
		/// Only a new empty object named with "(Clone)" is made here: position and rotation are
		/// ignored and no components or children are copied, whereas Unity clones the whole object.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = new GameObject(original.name + "(Clone)");
			return original is Transform ? copy.transform : copy;
		}

		/// <summary>
		/// Removal from the scene is immediate here and the argument must be a GameObject; Unity
		/// delays destruction until after the current Update loop and also accepts a component.
		/// </summary>
		public static void Destroy(Object obj)
		{
			Transform transform = ((GameObject)obj).transform;
			transform.parent = null;
			Remove(transform);
		}

		static void Remove(Transform transform)
		{
			GameObject.scene.Remove(transform.gameObject);
			foreach (Transform child in transform.children)
			{
				Remove(child);
			}
		}

		public static void DontDestroyOnLoad(Object target) => target.dontDestroyOnLoad = true;
	}

	public sealed class GameObject : Object
	{
		// The scene: every object that the host walks.
		public static List<GameObject> scene = new List<GameObject>();

		readonly List<Component> components = new List<Component>();

		public readonly Transform transform;

		public bool activeSelf { get; private set; } = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		public void SetActive(bool value) => activeSelf = value;

		public static GameObject Find(string name) => scene.Find(g => g.activeSelf && g.name == name);

		public Component GetComponent(string type) => components.Find(c => c.GetType().Name == type);

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		/// <summary>
		/// A component without the method is skipped silently, whereas Unity's SendMessage by
		/// default logs an error when no component receives the message.
		/// </summary>
		public void SendMessage(string methodName)
		{
			foreach (Component component in components.ToArray())
			{
				component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform => gameObject.transform;

		public override string name { get => gameObject.name; set => gameObject.name = value; }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
	}

	public class Transform : Component
	{
		Transform parentTransform;

		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 position;

		public Quaternion rotation;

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

		public int childCount => children.Count;

		public Transform GetChild(int index) => children[index];

		public Transform FindChild(string name) => children.Find(c => c.name == name);
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value) => bools[name] = value;

		public bool GetBool(string name) => bools.GetValueOrDefault(name);
	}

	public enum KeyCode
	{
		T, Alpha1, Alpha2, Alpha3
	}

	public static class Input
	{
		// Set by the host for each frame.
		public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static float mouseScrollWheel;

		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

		public static float GetAxis(string axisName) => axisName == "Mouse ScrollWheel" ? mouseScrollWheel : 0f;
	}

	public static class Application
	{
		public static string loadedLevelName = "";

		// The level's own scene is not written: loading only destroys what is not kept.
		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
			foreach (GameObject root in GameObject.scene.FindAll(g => g.transform.parent == null && !g.dontDestroyOnLoad))
			{
				Object.Destroy(root);
			}
		}
	}

	public static class Resources
	{
		// A new object of the asked type where the build holds a resource of that name.
		public static Object Load(string path, Type systemTypeInstance) =>
			typeof(Resources).Assembly.GetManifestResourceInfo(path) == null ? null : (Object)Activator.CreateInstance(systemTypeInstance);
	}

	public static class GUI
	{
		public static GUISkin skin;

		public static Color color = new Color(1f, 1f, 1f, 1f);

		public static void Box(Rect position, string text)
		{
			Console.Write("[" + text.Replace("\n", "") + " a=" + color.a + "]" + (GUILayout.horizontal ? " " : "\n"));
		}
	}

	public static class GUILayout
	{
		internal static bool horizontal;

		public static void BeginArea(Rect screenRect) { }

		public static void EndArea() { }

		public static void BeginHorizontal(params GUILayoutOption[] options) => horizontal = true;

		public static void EndHorizontal()
		{
			horizontal = false;
			Console.WriteLine();
		}

		public static void Box(string text, params GUILayoutOption[] options) => GUI.Box(new Rect(), text);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public class GUISkin : Object { }

	public class GUILayoutOption { }

	public class AddComponentMenu(string menuName) : Attribute
	{
		public string componentMenu = menuName;
	}

	public struct Vector3 { }

	public struct Quaternion { }

	public record struct Rect(float x, float y, float width, float height);

	public record struct Color(float r, float g, float b, float a);
}
