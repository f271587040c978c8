// Stand-in for UnityEngine.Object, Component and Behaviour: identity with Unity's null semantics for
// destroyed objects, Instantiate (deep copy of a hierarchy), Destroy at the end of the frame, lookups.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public partial class Object
	{
		static int lastId;
		int id = ++lastId;
		string objName;
		internal bool destroyed;

		public int GetInstanceID() { return id; }
		public virtual string name { get { return objName; } set { objName = value; } }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = !a, bn = !b;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object u ? this == u : o == null && !this; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static Object Instantiate(Object original) { return Cloner.Clone(original, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Cloner.Clone(original, t => { t.position = position; t.rotation = rotation; });
		}

		// a copy of an asset (not of a scene object)
		internal virtual Object Copy()
		{
			Object o = (Object)MemberwiseClone();
			o.id = ++lastId;
			o.name = name + "(Clone)";
			return o;
		}

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (obj) EngineHost.QueueDestroy(obj, Time.time + t); }
		public static void DestroyObject(Object obj) { Destroy(obj); }
		public static void DestroyImmediate(Object obj) { EngineHost.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component c ? c.gameObject : target as GameObject;
			if (go) go.keepOnLoad = true;
		}

		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).Cast<Object>().FirstOrDefault(); }
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in EngineHost.objects)
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsAssignableFrom(typeof(GameObject))) found.Add(go);
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c)) found.Add(c);
			}
			Array arr = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) arr.SetValue(found[i], i);
			return (Object[])arr;
		}
	}

	public partial class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go != null ? go.transform : null; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public bool CompareTag(string t) { return go.CompareTag(t); }

		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T[] GetComponents<T>() where T : Component { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return go.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return go.GetComponentsInChildren<T>(includeInactive); }

		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }

		public Renderer renderer { get { return go.renderer; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public Collider collider { get { return go.collider; } }
		public Camera camera { get { return go.camera; } }
		public Light light { get { return go.light; } }
		public ParticleEmitter particleEmitter { get { return go.particleEmitter; } }
		public AudioSource audio { get { return go.audio; } }
		public NetworkView networkView { get { return GetComponent<NetworkView>(); } }
	}

	public class Behaviour : Component
	{
		bool on = true;
		public bool enabled
		{
			get { return on; }
			set { if (on == value) return; on = value; if (this is MonoBehaviour m && go != null) m.Sync(); }
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	// Instantiate: copies a GameObject hierarchy with its components and their serialized fields; references
	// to objects inside the copied tree are pointed at the copies.
	static class Cloner
	{
		public static Object Clone(Object original, Action<Transform> place)
		{
			if (original is Component oc)
			{
				GameObject copy = (GameObject)Clone(oc.gameObject, place);
				return copy.components[oc.gameObject.components.IndexOf(oc)];
			}
			if (!(original is GameObject src)) return original.Copy();
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = CopyTree(src, null, map);
			root.name = src.name + "(Clone)";
			place?.Invoke(root.transform);
			foreach (KeyValuePair<Object, Object> p in map)
				if (p.Key is Component c && !(c is Transform))
					CopyFields(c, p.Value, map, c.GetType().Assembly == typeof(Object).Assembly);
			root.Sync();
			return root;
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(src.name);
			g.tag = src.tag; g.layer = src.layer; g.self = src.self;
			Transform s = src.transform, t = g.transform;
			t.SetParentRaw(parent);
			t.localPosition = s.localPosition; t.localRotation = s.localRotation; t.localScale = s.localScale;
			map[src] = g; map[s] = t;
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				if (n is Behaviour nb) nb.enabled = ((Behaviour)c).enabled;
				g.Attach(n);
				map[c] = n;
			}
			foreach (Transform child in s.children) CopyTree(child.gameObject, t, map);
			return g;
		}

		// engine: every field of the stand-in's own types; game code: Unity's serialized fields only
		static void CopyFields(object from, object to, Dictionary<Object, Object> map, bool allFields)
		{
			for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					if (!allFields && (f.IsInitOnly || !Serialized(f) || !Serializable(f.FieldType))) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map, allFields, 0));
				}
		}

		internal static bool Serialized(FieldInfo f)
		{
			return !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false));
		}

		static bool Serializable(Type t)
		{
			if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]);
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
				|| t.Namespace == "UnityEngine" || t.IsDefined(typeof(SerializableAttribute), false);
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, bool allFields, int depth)
		{
			if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
			if (v is Object u) return map != null && map.TryGetValue(u, out Object m) ? m : v;
			if (v is Array a)
			{
				Array na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, allFields, depth + 1), i);
				return na;
			}
			Type t = v.GetType();
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList nl = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) nl.Add(CopyValue(e, map, allFields, depth + 1));
				return nl;
			}
			if (v is IDictionary d && t.IsGenericType)
			{
				IDictionary nd = (IDictionary)Activator.CreateInstance(t);
				// A dictionary inside a copied class is copied here, while Unity does not
				// serialize dictionaries, so its clone does not get the entries.
				foreach (DictionaryEntry e in d) nd[e.Key] = CopyValue(e.Value, map, allFields, depth + 1);
				return nd;
			}
			// Past depth 6 the clone shares this object with the original, while Unity's
			// Instantiate gives the clone its own copy of a serialized class.
			if (depth > 6 || t.IsValueType || !t.IsDefined(typeof(SerializableAttribute), false)) return v;
			object copy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if (!typeof(Delegate).IsAssignableFrom(f.FieldType) && (allFields || Serialized(f)))
					f.SetValue(copy, CopyValue(f.GetValue(v), map, allFields, depth + 1));
			return copy;
		}
	}
}
