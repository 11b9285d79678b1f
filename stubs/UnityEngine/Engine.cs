// Stand-in for the Unity engine: the scene's objects, their components and the frame loop of the Unity player.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Runs the scenes the host builds, keeping every GameObject in one list: each frame starts new
	/// scripts, calls Update and LateUpdate, sends the box collision messages, calls OnGUI, then
	/// removes what was destroyed and loads a requested level. Unlike Unity, a frame calls no
	/// FixedUpdate, OnEnable or OnDisable.
	/// </summary>
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject>();
		public static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		public static TextWriter Out = Console.Out;
		public static bool quit;
		internal static int pendingLevel = -1;
		static List<Object> doomed = new List<Object>();
		static Dictionary<string, Type> types;
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		public static void Print(string line)
		{
			Out.WriteLine(line);
		}

		public static void Reset()
		{
			objects.Clear();
			doomed.Clear();
			PlayerPrefs.DeleteAll();
			GUI.items.Clear();
			Input.Reset();
			Time.time = Time.levelStart = 0;
			pendingLevel = -1;
			quit = false;
		}

		// One frame, in the order the Unity player runs it.
		public static void Frame()
		{
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour b in Live<MonoBehaviour>())
				if (!b.started && Alive(b)) {
					b.started = true;
					Invoke(b, "Start");
				}
			foreach (string message in new[] { "Update", "LateUpdate" })
				foreach (MonoBehaviour b in Live<MonoBehaviour>())
					if (b.started && Alive(b))
						Invoke(b, message);
			Physics.Step();
			GUI.BeginFrame();
			// Unity calls OnGUI several times a frame, once for each GUI event such as layout,
			// repaint and every input event; here it runs once a frame, so each GUI.Button is
			// drawn and checked in the same call.
			foreach (MonoBehaviour b in Live<MonoBehaviour>())
				if (b.started && Alive(b)) {
					GUI.skin = null;
					GUI.enabled = true;
					Invoke(b, "OnGUI");
				}
			Input.EndFrame();
			foreach (Object o in doomed.ToList())
				Remove(o);
			doomed.Clear();
			if (pendingLevel >= 0)
				Load(pendingLevel);
		}

		// Application.LoadLevel: every object goes, then the host's builder for the scene runs.
		public static void Load(int level)
		{
			pendingLevel = -1;
			foreach (GameObject o in objects.ToList())
				Remove(o);
			Physics.touching.Clear();
			Application.loadedLevel = level;
			Time.levelStart = Time.time;
			Action build;
			if (scenes.TryGetValue(level, out build))
				build();
		}

		// The components of that type on the active objects.
		internal static List<T> Live<T>()
		{
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();
		}

		static bool Alive(Component c)
		{
			return c && c.gameObject.activeInHierarchy;
		}

		internal static void Destroy(Object o)
		{
			doomed.Add(o);
		}

		static void Remove(Object o)
		{
			o.destroyed = true;
			GameObject go = o as GameObject;
			if (go == null) {
				Component c = (Component)o;
				c.gameObject.components.Remove(c);
				return;
			}
			foreach (Transform child in go.transform.children.ToList())
				Remove(child.gameObject);
			foreach (Component c in go.components)
				c.destroyed = true;
			go.transform.parent = null;
			objects.Remove(go);
		}

		internal static Type TypeNamed(string name)
		{
			if (types == null)
				types = typeof(Engine).Assembly.GetTypes().Where(t => typeof(Component).IsAssignableFrom(t)).ToDictionary(t => t.Name);
			return types[name];
		}

		internal static void Invoke(MonoBehaviour b, string name)
		{
			MethodInfo m = b.GetType().GetMethods(All).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == 0);
			if (m != null)
				Call(m, b, null);
		}

		// SendMessage: every method of that name, private ones too, on every MonoBehaviour of the object.
		internal static bool Send(GameObject go, string name, object value)
		{
			bool received = false;
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
				foreach (MethodInfo m in b.GetType().GetMethods(All).Where(x => x.Name == name && x.GetParameters().Length <= 1)) {
					received = true;
					ParameterInfo[] ps = m.GetParameters();
					Call(m, b, ps.Length == 0 ? null : new[] { ConvertTo(value, ps[0].ParameterType) });
				}
			return received;
		}

		static object ConvertTo(object value, Type type)
		{
			if (value == null || type.IsInstanceOfType(value))
				return value;
			return Convert.ChangeType(value is Enum ? Convert.ToInt32(value) : value, type);
		}

		// As in Unity, an exception in a script is printed and the game goes on.
		static void Call(MethodInfo m, object target, object[] args)
		{
			try {
				m.Invoke(target, args);
			} catch (TargetInvocationException e) {
				Exception inner = e.InnerException;
				Print(inner.GetType().Name + ": " + inner.Message + " " + (inner.StackTrace ?? "").Split('\n')[0].Trim());
			}
		}
	}

	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		public static implicit operator bool(Object o)
		{
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		/// <summary>
		/// Unity's Instantiate also copies a lone component and points references inside the copied
		/// hierarchy at the new objects; here the original must be a GameObject, and script fields
		/// are copied shallowly, so they keep the original's references.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = Copy((GameObject)original, null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		static GameObject Copy(GameObject original, Transform parent)
		{
			GameObject copy = new GameObject(parent == null ? original.name + "(Clone)" : original.name);
			copy.tag = original.tag;
			copy.SetActive(original.activeSelf);
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			copy.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components.Where(c => !(c is Transform))) {
				Component clone = (Component)c.MemberwiseClone();
				clone.gameObject = copy;
				MonoBehaviour b = clone as MonoBehaviour;
				if (b != null)
					b.started = false;
				copy.components.Add(clone);
			}
			foreach (Transform child in original.transform.children)
				Copy(child.gameObject, copy.transform);
			return copy;
		}

		public static void Destroy(Object o)
		{
			Engine.Destroy(o);
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			active = value;
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			// Unity calls Awake only when the object is active, and on Instantiate copies too;
			// here Awake runs on every AddComponent, active or not, and Copy calls none.
			if (c is MonoBehaviour)
				Engine.Invoke((MonoBehaviour)c, "Awake");
			return c;
		}

		public Component AddComponent(string className)
		{
			return AddComponent(Engine.TypeNamed(className));
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(c => type.IsInstanceOfType(c));
		}

		public Component GetComponent(string className)
		{
			return GetComponent(Engine.TypeNamed(className));
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

		public void SendMessage(string methodName, object value = null)
		{
			if (!Engine.Send(this, methodName, value))
				Engine.Print("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>
		/// Unity's Find also takes a slash-separated path through the hierarchy; this matches a
		/// whole name only.
		/// </summary>
		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return FindGameObjectsWithTag(tag).FirstOrDefault();
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public Component GetComponent(Type type)
		{
			return gameObject.GetComponent(type);
		}

		public Component GetComponent(string className)
		{
			return gameObject.GetComponent(className);
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public void SendMessage(string methodName, object value = null)
		{
			gameObject.SendMessage(methodName, value);
		}

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
	}

	public class HideInInspectorAttribute : Attribute
	{
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
			}
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public Vector3 lossyScale {
			get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); }
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition); }
			set {
				if (parent == null) {
					localPosition = value;
					return;
				}
				Vector3 s = parent.lossyScale, v = Quaternion.Inverse(parent.rotation) * (value - parent.position);
				localPosition = new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
			}
		}

		public Vector3 TransformDirection(Vector3 direction)
		{
			return rotation * direction;
		}

		public void Rotate(float x, float y, float z)
		{
			localRotation = localRotation * Quaternion.Euler(x, y, z);
		}

		public void Translate(float x, float y, float z)
		{
			position += TransformDirection(new Vector3(x, y, z));
		}
	}
}
