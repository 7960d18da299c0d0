// Stand-in for the Unity engine: the base of engine objects (name, null when destroyed, Instantiate, Destroy, Find).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
	/// <summary>
	/// The base engine object: a reference that compares equal to null once destroyed, hashed by a
	/// per-object id. Instantiating a scene object builds a matching tree inside Runtime.BeginDefer
	/// and EndDefer. It then copies each non-Transform component's serialized fields by reflection,
	/// remapping references into the tree to their clones. Unlike Unity, which keeps only
	/// persistent listeners, events are copied with their runtime listeners. A listener is rebound
	/// to the clone when its target or a captured object lies in the tree. Assets are shallow
	/// copies whose arrays, generic lists and dictionaries get new containers. DontDestroyOnLoad
	/// marks the root of any object passed, where Unity warns about a non-root one.
	/// </summary>
	public class Object
	{
		static int lastId;
		int id = ++lastId;
		string m_Name = "";
		internal bool destroyed;

		public string name { get { return GetName(); } set { SetName(value); } }
		internal virtual string GetName() { return m_Name; }
		internal virtual void SetName(string value) { m_Name = value; }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
		public override int GetHashCode() { return id; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static void Destroy(Object obj, float t = 0f) { Runtime.Destroy(obj, t); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keep = true;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			T[] all = FindObjectsOfType<T>();
			return all.Length > 0 ? all[0] : null;
		}
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			var list = new List<T>();
			foreach (GameObject go in Runtime.objects)
				if (!go.destroyed && go.activeInHierarchy) {
					if (go is T g) list.Add(g);
					foreach (Component c in go.components)
						if (c is T t) list.Add(t);
				}
			return list.ToArray();
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, true); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return Instantiate(original, parent, false); }
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Clone(original, parent, worldPositionStays); }

		// Cloning as the engine does: a whole hierarchy, serialized fields copied, inner references remapped.
		static Object Clone(Object original, Transform parent, bool worldStays)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null) return CloneAsset(original);
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			Runtime.BeginDefer();
			try {
				GameObject root = CloneTree(src, map);
				root.name = src.name + "(Clone)";
				root.transform.localPosition = src.transform.position;
				root.transform.localRotation = src.transform.rotation;
				foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
					if (pair.Key is Component c && !(c is Transform)) {
						CopyFields(c, pair.Value, map);
						if (c is Behaviour b) ((Behaviour)pair.Value).m_Enabled = b.m_Enabled;
					}
				if (parent != null) root.transform.SetParent(parent, worldStays);
				return (Object)map[original];
			}
			finally {
				Runtime.EndDefer();
			}
		}

		static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
		{
			var go = new GameObject(src.name, src.transform is RectTransform);
			go.layer = src.layer;
			go.tag = src.tag;
			go.m_Active = src.m_Active;
			go.transform.CopyFrom(src.transform);
			map[src] = go;
			map[src.transform] = go.transform;
			foreach (Component c in src.components.ToArray())
				if (!(c is Transform)) map[c] = Runtime.AddComponent(go, c.GetType());
			foreach (Transform child in src.transform.children.ToArray()) {
				GameObject cc = CloneTree(child.gameObject, map);
				cc.transform.m_Parent = go.transform;
				go.transform.children.Add(cc.transform);
			}
			return go;
		}

		static Object CloneAsset(Object original)
		{
			var copy = (Object)original.MemberwiseClone();
			copy.id = ++lastId;
			copy.m_Name = original.m_Name + "(Clone)";
			for (Type t = copy.GetType(); t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object v = f.GetValue(copy);
					if (v is Array a) f.SetValue(copy, a.Clone());
					else if (v is IList list && v.GetType().IsGenericType) {
						var l = (IList)Activator.CreateInstance(v.GetType());
						foreach (object x in list) l.Add(x);
						f.SetValue(copy, l);
					}
					else if (v is IDictionary dict) {
						var d = (IDictionary)Activator.CreateInstance(v.GetType());
						foreach (DictionaryEntry e in dict) d.Add(e.Key, e.Value);
						f.SetValue(copy, d);
					}
				}
			return copy;
		}

		static bool IsSerialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) return false;
			bool engineType = f.DeclaringType.Assembly == typeof(Object).Assembly;
			return (f.IsPublic || engineType || f.IsDefined(typeof(SerializeField), false)) && IsSerializable(f.FieldType);
		}

		static bool IsSerializable(Type t)
		{
			if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || typeof(UnityEventBase).IsAssignableFrom(t)) return true;
			if (typeof(Delegate).IsAssignableFrom(t)) return false;
			if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
			return t.IsClass && t.IsSerializable && !t.IsGenericType && t.Assembly != typeof(object).Assembly;
		}

		// Copies the serialized fields from src to dst, up to the engine's component base classes.
		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			for (Type t = src.GetType(); t != null && t != typeof(object) && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (IsSerialized(f)) f.SetValue(dst, CopyValue(f.GetValue(src), map));
		}

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
			if (v is UnityEventBase e) {
				var ev = (UnityEventBase)Runtime.NewInstance(e.GetType());
				ev.listeners.Clear();
				foreach (Delegate d in e.listeners) ev.listeners.Add(Rebind(d, map));
				return ev;
			}
			if (v is Array a) {
				Array r = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) r.SetValue(CopyValue(a.GetValue(i), map), i);
				return r;
			}
			if (v is IList list) {
				var r = (IList)Activator.CreateInstance(v.GetType());
				foreach (object x in list) r.Add(CopyValue(x, map));
				return r;
			}
			object copy = Runtime.NewInstance(v.GetType());
			CopyFields(v, copy, map);
			return copy;
		}

		// A listener whose target (or captured object) lies inside the cloned hierarchy calls the clone instead.
		static Delegate Rebind(Delegate d, Dictionary<object, object> map)
		{
			object target = d.Target;
			if (target == null) return d;
			if (map.TryGetValue(target, out object clone)) return Delegate.CreateDelegate(d.GetType(), clone, d.Method);
			Type t = target.GetType();
			if (!t.IsDefined(typeof(CompilerGeneratedAttribute), false)) return d;
			object closure = Runtime.NewInstance(t);
			bool changed = false;
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
				object v = f.GetValue(target);
				if (v is Object && map.TryGetValue(v, out object m)) {
					v = m;
					changed = true;
				}
				f.SetValue(closure, v);
			}
			return changed ? Delegate.CreateDelegate(d.GetType(), closure, d.Method) : d;
		}
	}
}
