// Stand-in for UnityEngine.GameObject: components, activation, tags, messages and lookups. No scene or
// prefab files exist, so the stand-in supplies their content: a Find of a missing path makes a blank object
// there, and GetComponent of a missing component adds one (with its object fields filled, see Filler; not one
// the code destroyed).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public sealed partial class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool self = true, keepOnLoad, isPrefab;
		readonly Transform tr;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			tr = new Transform();
			Attach(tr);
			EngineHost.objects.Add(this);
		}

		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public bool activeSelf { get { return self; } }
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = tr; ; t = t.parent)
				{
					if (!t.go.self) return false;
					if (t.parent == null) return !t.go.isPrefab;
				}
			}
		}
		internal bool live { get { return !destroyed && !EngineHost.building && activeInHierarchy; } }

		public void SetActive(bool value)
		{
			if (self == value) return;
			self = value;
			Sync();
		}

		// brings the life cycle of every behaviour in this subtree in line with its activation
		internal void Sync()
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour m) m.Sync();
				else if (c is Animation a) a.Sync();
			foreach (Transform ch in tr.children.ToArray()) ch.go.Sync();
		}

		public bool CompareTag(string t) { return tag == t; }

		internal void Attach(Component c)
		{
			c.go = this;
			components.Add(c);
			if (c is MonoBehaviour m) EngineHost.behaviours.Add(m);
		}

		internal static bool CanAdd(Type t)
		{
			return typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && t != typeof(Component) && t != typeof(Behaviour)
				&& t != typeof(MonoBehaviour) && t != typeof(Transform);
		}

		internal Component AddComponent(Type type, int fillDepth)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (fillDepth > 0) Filler.Fill(c, fillDepth);
			if (c is MonoBehaviour m) m.Sync();
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T), 0); }

		internal Component Existing(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

		// a component the code destroyed is not made again
		internal readonly List<Type> removed = new List<Type>();
		public Component GetComponent(Type type)
		{
			Component c = Existing(type);
			return c != null || destroyed || !CanAdd(type) || removed.Any(type.IsAssignableFrom) ? c : AddComponent(type, 1);
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public T[] GetComponents<T>() where T : Component { return components.OfType<T>().ToArray(); }

		public T GetComponentInChildren<T>() where T : Component
		{
			T found = InChildren<T>(false).FirstOrDefault();
			return found != null ? found : GetComponent<T>();
		}
		public T[] GetComponentsInChildren<T>() where T : Component { return InChildren<T>(false).ToArray(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return InChildren<T>(includeInactive).ToArray(); }
		IEnumerable<T> InChildren<T>(bool includeInactive)
		{
			if (!includeInactive) for (Transform t = tr; t != null; t = t.parent) if (!t.go.self) yield break;
			foreach (T c in components.OfType<T>()) yield return c;
			foreach (Transform ch in tr.children.ToArray())
				if (includeInactive || ch.go.self)
					foreach (T c in ch.go.InChildren<T>(includeInactive)) yield return c;
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Deliver(methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		bool Deliver(string methodName, object value)
		{
			bool got = false;
			if (activeInHierarchy)
				foreach (Component c in components.ToArray())
					if (c is MonoBehaviour m) got |= m.Receive(methodName, value);
			return got;
		}

		// GameObject.Find: '/' starts at a root; without it the first name may be anywhere. Only active
		// objects are returned; a path with nothing at all there is made (unless a part names a clone).
		// An object's own name may hold '/' (the race renames its HUD "Hud/HUD_UI"): it takes that many parts.
		public static GameObject Find(string name)
		{
			bool rooted = name.StartsWith("/");
			string[] parts = name.Trim('/').Split('/');
			Transform first = null;
			int firstParts = 1;
			bool there = false;
			foreach (GameObject g in EngineHost.objects)
			{
				int n = g.name.Split('/').Length;
				if (n > parts.Length || string.Join("/", parts, 0, n) != g.name || g.destroyed || !g.InScene || (rooted && g.tr.parent != null)) continue;
				foreach (Transform t in g.tr.Matches(parts, n))
				{
					if (t.go.activeInHierarchy) return t.go;
					there = true;
				}
				if (first == null) { first = g.tr; firstParts = n; }
			}
			if (there || parts.Any(p => p.EndsWith("(Clone)"))) return null;
			return (first ?? new GameObject(parts[0]).tr).Make(parts, firstParts).go;
		}

		internal bool InScene { get { return !tr.root.go.isPrefab; } }

		public static GameObject FindWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return EngineHost.objects.Where(g => g.tag == tag && !g.destroyed && g.activeInHierarchy).ToArray();
		}
	}

	// Fills the object fields of a component that the stand-in made (a scene or prefab part nobody wrote):
	// each null public or [SerializeField] field of a component type that its own object or an ancestor
	// already has points at that component (a prefab's reference to its object or owner); any other null field of a
	// GameObject or component type gets a blank child named after the field, down to three levels;
	// arrays of them become empty arrays.
	static class Filler
	{
		const int MaxDepth = 3;

		internal static void Fill(Component c, int depth)
		{
			if (depth > MaxDepth) return;
			Assembly engine = typeof(Object).Assembly;
			for (Type t = c.GetType(); t.Assembly != engine; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || !Cloner.Serialized(f) || f.IsDefined(typeof(HideInInspector), false)) continue;
					Type ft = f.FieldType;
					if (ft.IsArray && Fillable(ft.GetElementType()))
					{
						if (f.GetValue(c) == null) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
						continue;
					}
					if (!Fillable(ft) || (f.GetValue(c) as Object)) continue;
					Component owner = null;
					for (Transform p = c.transform; p != null && owner == null && ft != typeof(Transform); p = p.parent)
						if (p.go.Existing(ft) != c) owner = p.go.Existing(ft);
					if (owner != null) { f.SetValue(c, owner); continue; }
					Transform child = c.transform.Make(new[] { f.Name }, 0);
					f.SetValue(c, ft == typeof(GameObject) ? child.go : ft == typeof(Transform) ? child
						: child.go.Existing(ft) ?? child.go.AddComponent(ft, depth + 1));
				}
		}

		static bool Fillable(Type t)
		{
			return t == typeof(GameObject) || t == typeof(Transform) || GameObject.CanAdd(t);
		}
	}
}
