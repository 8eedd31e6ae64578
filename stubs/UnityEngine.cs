// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI): only what the scripts and the player
// call, plus the host calls the player needs (Application.levels, Frame, Load; Input.keyUp, mouseDown).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		/// <summary>
		/// Only null is false here; in Unity a destroyed object also tests false.
		/// </summary>
		public static implicit operator bool(Object o) { return o != null; }

		// Components of type T on objects active in the hierarchy, in scene order.
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> scene = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public Transform transform;
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			scene.Add(this);
			transform = (Transform)AddComponent(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
			foreach (Type type in components.Where(t => t != typeof(RectTransform)))
				AddComponent(type);
		}

		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// Activation only sets the flag, and Awake and Start wait for the next StartAll, whereas
		/// Unity wakes a newly active object at once.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }

		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public static GameObject Find(string name) { return scene.Find(g => g.name == name && g.activeInHierarchy); }

		/// <summary>
		/// A tag with no active match gives null, and so does one never defined; Unity throws for
		/// an undefined tag.
		/// </summary>
		public static GameObject FindWithTag(string tag) { return scene.Find(g => g.tag == tag && g.activeInHierarchy); }

		public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }

		/// <summary>
		/// A name no behaviour has does nothing here, while Unity's default options log an error
		/// for a missing receiver.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
				behaviour.Send(methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Transform : Component
	{
		Transform parentTransform;
		List<Transform> children = new List<Transform>();
		/// <summary>
		/// Positions are kept per object in world space and never follow the parent, unlike Unity,
		/// where moving a parent moves its children.
		/// </summary>
		public Vector3 position;
		public Vector3 eulerAngles;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent
		{
			get { return parentTransform; }
			set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		public Vector3 forward
		{
			get
			{
				float x = eulerAngles.x * Mathf.Deg2Rad, y = eulerAngles.y * Mathf.Deg2Rad;
				return new Vector3(MathF.Sin(y) * MathF.Cos(x), -MathF.Sin(x), MathF.Cos(y) * MathF.Cos(x));
			}
		}

		public void Rotate(float xAngle, float yAngle, float zAngle) { eulerAngles += new Vector3(xAngle, yAngle, zAngle); }

		public void LookAt(Transform target)
		{
			Vector3 d = target.position - position;
			eulerAngles = new Vector3(MathF.Atan2(position.y - target.position.y, MathF.Sqrt(d.x * d.x + d.z * d.z)) / Mathf.Deg2Rad, MathF.Atan2(d.x, d.z) / Mathf.Deg2Rad, 0);
		}
	}

	public class RectTransform : Transform { }

	public class Collider : Component { }

	public class Collision
	{
		public GameObject gameObject;
	}

	public class Sprite : Object { }

	public class MonoBehaviour : Component
	{
		static List<(MonoBehaviour behaviour, string method, float time, float repeatRate)> invokes = new List<(MonoBehaviour, string, float, float)>();
		bool awoken, started;

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0); }

		public void InvokeRepeating(string methodName, float time, float repeatRate) { invokes.Add((this, methodName, Time.time + time, repeatRate)); }

		public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.behaviour == this && i.method == methodName); }

		// Calls a method by name, private ones too; an exception is printed and the caller goes on.
		internal void Send(string methodName, object value = null)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			try
			{
				method?.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				Debug.Log(GetType().Name + "." + methodName + ": " + e.InnerException.GetType().Name + ": " + e.InnerException.Message);
			}
		}

		static List<MonoBehaviour> Active() { return FindObjectsOfType<MonoBehaviour>().ToList(); }

		// Awake, then Start, for behaviours that are active and have not had them, until none is left.
		internal static void StartAll()
		{
			for (List<MonoBehaviour> todo = Active().FindAll(b => !b.started); todo.Count > 0; todo = Active().FindAll(b => !b.started))
			{
				foreach (MonoBehaviour b in todo.Where(b => !b.awoken)) { b.awoken = true; b.Send("Awake"); }
				foreach (MonoBehaviour b in todo.Where(b => b.gameObject.activeInHierarchy)) { b.started = true; b.Send("Start"); }
			}
		}

		internal static void UpdateAll()
		{
			StartAll();
			foreach (MonoBehaviour b in Active())
				if (b.gameObject.activeInHierarchy)
					b.Send("Update");
			foreach (var i in invokes.ToArray())
			{
				if (!invokes.Contains(i) || i.time > Time.time + 0.0001f)
					continue;
				invokes.Remove(i);
				if (i.repeatRate > 0)
					invokes.Add((i.behaviour, i.method, i.time + i.repeatRate, i.repeatRate));
				i.behaviour.Send(i.method);
			}
		}

		internal static void Clear() { invokes.Clear(); }
	}

	public static class Application
	{
		public static int loadedLevel;
		// Host: the scenes in build order, and what Quit calls.
		public static Action[] levels;
		public static event Action quitting;
		static int levelToLoad = -1;

		public static void LoadLevel(int index) { levelToLoad = index; }

		/// <summary>
		/// Only raises quitting; Unity's Quit ends the player.
		/// </summary>
		public static void Quit() { quitting?.Invoke(); }

		/// <summary>
		/// Only logs the link; Unity asks the system to open it.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }

		// Host: one frame of dt seconds; a level asked for is loaded at its end.
		public static void Frame(float dt)
		{
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			MonoBehaviour.UpdateAll();
			Input.keyUp = KeyCode.None;
			Input.mouseDown = false;
			if (levelToLoad >= 0)
				Load();
		}

		// Host: loads the level asked for now; the scene's objects go, and the new ones wake and start.
		public static void Load()
		{
			loadedLevel = levelToLoad;
			levelToLoad = -1;
			GameObject.scene.Clear();
			MonoBehaviour.Clear();
			Debug.Log("Scene " + loadedLevel);
			levels[loadedLevel]();
			MonoBehaviour.StartAll();
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float time;
		public static float timeScale = 1;
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		// Host: what the player sets for this frame.
		public static KeyCode keyUp;
		public static bool mouseDown;

		public static bool GetKeyUp(KeyCode key) { return key == keyUp; }

		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static int GetInt(string key) { return prefs.TryGetValue(key, out object value) && value is int i ? i : 0; }

		public static string GetString(string key) { return prefs.TryGetValue(key, out object value) && value is string s ? s : ""; }

		public static void SetInt(string key, int value) { prefs[key] = value; }

		public static void SetString(string key, string value) { prefs[key] = value; }

		public static void DeleteAll() { prefs.Clear(); }
	}

	public static class Resources
	{
		// The art is not in the project: a blank sprite named by its path.
		public static T Load<T>(string path) where T : Object, new() { return new T { name = path }; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Mathf
	{
		public const float Deg2Rad = MathF.PI / 180;

		public static float Max(float a, float b) { return Math.Max(a, b); }

		public static int CeilToInt(float f) { return (int)MathF.Ceiling(f); }

		public static float MoveTowards(float current, float target, float maxDelta) { return Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta; }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }

		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		/// <summary>
		/// Drops trailing zeros, so a vector prints as (0, 3, -6); Unity prints a fixed number of
		/// decimals.
		/// </summary>
		public override string ToString() { return "(" + x.ToString("0.#") + ", " + y.ToString("0.#") + ", " + z.ToString("0.#") + ")"; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public static Color white { get { return new Color(1, 1, 1, 1); } }

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		/// <summary>
		/// Prints floats plainly, as RGBA(0, 0, 0, 0); Unity prints each with three decimals.
		/// </summary>
		public override string ToString() { return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")"; }
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}

	public class Image : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Button : Component { }
}
