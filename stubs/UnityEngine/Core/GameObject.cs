// Stand-in for the Unity engine: GameObject, a named node holding a Transform and components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// A GameObject is a named node whose first component is its Transform, and building one
	/// registers it with Runtime. Adding a RectTransform swaps it in for the Transform in place and
	/// rewires the parent and children. Components named by RequireComponent are added first unless
	/// abstract. Unlike Unity, tag and layer take any value without checking that the tag is
	/// defined or the layer is in 0 to 31. Lookups scan the component list or the active branches
	/// of Tree, and Find matches a path's names from its last part upward.
	/// </summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_Active = true, inert, pendingAwake, keep;
		string m_Name;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }
		public GameObject(string name, params Type[] components) : this(name, Array.IndexOf(components, typeof(RectTransform)) >= 0)
		{
			foreach (Type t in components)
				if (t != typeof(RectTransform)) AddComponent(t);
		}
		internal GameObject(string name, bool rect)
		{
			m_Name = name;
			Runtime.Register(this);
			m_Transform = (Transform)Runtime.Construct(this, rect ? typeof(RectTransform) : typeof(Transform));
			components.Add(m_Transform);
		}

		internal override string GetName() { return m_Name; }
		internal override void SetName(string value) { m_Name = value; }

		public Transform transform { get { return m_Transform; } }
		public int layer { get; set; }
		public string tag { get; set; } = "Untagged";
		public bool CompareTag(string tag) { return this.tag == tag; }

		public bool activeSelf { get { return m_Active; } }
		public bool activeInHierarchy { get { return m_Active && (m_Transform.m_Parent == null || m_Transform.m_Parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) { Runtime.SetActive(this, value); }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			if (type == typeof(RectTransform)) {
				if (!(m_Transform is RectTransform)) MakeRectTransform();
				return m_Transform;
			}
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (!rc.m_Type0.IsAbstract && GetComponent(rc.m_Type0) == null) AddComponent(rc.m_Type0);
			return Runtime.AddComponent(this, type);
		}

		// The engine swaps a Transform for a RectTransform when a UI component asks for one.
		void MakeRectTransform()
		{
			Transform old = m_Transform;
			var rt = (RectTransform)Runtime.Construct(this, typeof(RectTransform));
			rt.CopyFrom(old);
			rt.m_Parent = old.m_Parent;
			if (rt.m_Parent != null) rt.m_Parent.children[rt.m_Parent.children.IndexOf(old)] = rt;
			foreach (Transform child in old.children) {
				child.m_Parent = rt;
				rt.children.Add(child);
			}
			components[0] = m_Transform = rt;
			old.destroyed = true;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return components.Find(type.IsInstanceOfType); }
		public T[] GetComponents<T>()
		{
			var list = new List<T>();
			foreach (Component c in components)
				if (c is T t) list.Add(t);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			if (includeInactive || activeInHierarchy)
				foreach (GameObject go in Tree(includeInactive))
					foreach (Component c in go.components)
						if (c is T t) list.Add(t);
			return list.ToArray();
		}

		// This object and its descendants, depth first, skipping inactive branches unless all.
		internal IEnumerable<GameObject> Tree(bool all)
		{
			yield return this;
			foreach (Transform child in m_Transform.children.ToArray())
				if (all || child.gameObject.m_Active)
					foreach (GameObject go in child.gameObject.Tree(all))
						yield return go;
		}

		// Active objects by name, or by a path such as "Canvas/Panel" ("/Canvas" for a root).
		public static GameObject Find(string name)
		{
			string[] parts = name.TrimStart('/').Split('/');
			foreach (GameObject go in Runtime.objects.ToArray()) {
				if (go.destroyed || !go.activeInHierarchy) continue;
				Transform t = go.transform;
				int i = parts.Length - 1;
				while (i >= 0 && t != null && t.name == parts[i]) {
					t = t.m_Parent;
					i--;
				}
				if (i < 0 && (t == null || !name.StartsWith("/"))) return go;
			}
			return null;
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (Component c in components.ToArray()) {
				if (!(c is MonoBehaviour)) continue;
				System.Reflection.MethodInfo m = Runtime.FindMethod(c.GetType(), methodName, 1) ?? Runtime.FindMethod(c.GetType(), methodName, 0);
				if (m == null) continue;
				received = true;
				Runtime.Call(c, m, m.GetParameters().Length == 1 ? new[] { value } : null);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}
}
