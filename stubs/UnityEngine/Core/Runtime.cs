// Stand-in for the Unity engine: the player loop (object life, messages, invokes, coroutines, destroys).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Runtime
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static readonly List<GameObject> pending = new List<GameObject>();
		internal static GameObject constructing;
		static int deferDepth, inertDepth;

		class Invocation { public MonoBehaviour owner; public string name; public float time; public int frame; }

		// ---- creation

		internal static void Register(GameObject go)
		{
			if (inertDepth > 0) {
				go.inert = true;
				return;
			}
			objects.Add(go);
			if (deferDepth > 0) {
				go.pendingAwake = true;
				pending.Add(go);
			}
		}

		internal static Component Construct(GameObject go, Type type)
		{
			GameObject outer = constructing;
			constructing = go;
			try {
				return (Component)Activator.CreateInstance(type, true);
			}
			finally {
				constructing = outer;
			}
		}

		internal static object NewInstance(Type type)
		{
			return type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			Component c = Construct(go, type);
			go.components.Add(c);
			if (go.inert || !(c is MonoBehaviour mb)) return c;
			behaviours.Add(mb);
			if (deferDepth > 0 && !go.pendingAwake) {
				go.pendingAwake = true;
				pending.Add(go);
			}
			if (!go.pendingAwake && go.activeInHierarchy) Wake(mb);
			return c;
		}

		// Awake once, then OnEnable when enabled, while the object stays active.
		static void Wake(MonoBehaviour mb)
		{
			if (!mb.awoken && mb.gameObject.activeInHierarchy) {
				mb.awoken = true;
				Call(mb, Messages(mb).Awake);
			}
			if (mb.awoken && mb.m_Enabled && !mb.onEnableCalled && !mb.destroyed && mb.gameObject.activeInHierarchy) {
				mb.onEnableCalled = true;
				Call(mb, Messages(mb).OnEnable);
			}
		}

		static void Sleep(MonoBehaviour mb)
		{
			if (!mb.onEnableCalled) return;
			mb.onEnableCalled = false;
			Call(mb, Messages(mb).OnDisable);
		}

		internal static void BeginDefer() { deferDepth++; }
		internal static void EndDefer()
		{
			if (--deferDepth > 0) return;
			while (pending.Count > 0) {
				GameObject[] list = pending.ToArray();
				pending.Clear();
				foreach (GameObject go in list) go.pendingAwake = false;
				foreach (GameObject go in list)
					if (!go.destroyed && go.activeInHierarchy)
						foreach (Component c in go.components.ToArray())
							if (c is MonoBehaviour mb && !mb.destroyed) Wake(mb);
			}
		}

		internal static T BuildInert<T>(Func<T> build)
		{
			inertDepth++;
			try {
				return build();
			}
			finally {
				inertDepth--;
			}
		}

		// ---- activation

		internal static void SetActive(GameObject go, bool value)
		{
			if (go.m_Active == value) return;
			bool was = go.activeInHierarchy;
			go.m_Active = value;
			if (!go.inert) Changed(go, was);
		}

		internal static void ParentChanged(GameObject go, bool was)
		{
			if (!go.inert) Changed(go, was);
		}

		static void Changed(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (!was && now) Activate(go);
			else if (was && !now) Deactivate(go);
		}

		static void Activate(GameObject go)
		{
			if (!go.pendingAwake)
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour mb && !mb.destroyed) Wake(mb);
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.m_Active && go.activeInHierarchy) Activate(child.gameObject);
		}

		static void Deactivate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb) {
					Sleep(mb);
					StopCoroutines(mb, co => true);
				}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.m_Active) Deactivate(child.gameObject);
		}

		internal static void SetEnabled(Behaviour b, bool value)
		{
			if (b.m_Enabled == value) return;
			b.m_Enabled = value;
			if (!(b is MonoBehaviour mb) || b.gameObject.inert) return;
			if (!value) Sleep(mb);
			else if (!b.gameObject.pendingAwake) Wake(mb);
		}

		// ---- destruction

		internal static void Destroy(Object obj, float delay)
		{
			if ((object)obj != null) doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go) {
				var tree = new List<GameObject>(go.Tree(true));
				if (go.activeInHierarchy && !go.inert && !go.pendingAwake) Deactivate(go);
				foreach (GameObject g in tree)
					foreach (Component c in g.components.ToArray())
						if (c is MonoBehaviour mb) Finish(mb);
				foreach (GameObject g in tree) {
					foreach (Component c in g.components) c.destroyed = true;
					g.destroyed = true;
				}
				if (go.transform.m_Parent != null) go.transform.m_Parent.children.Remove(go.transform);
				go.transform.m_Parent = null;
			}
			else if (obj is Transform)
				Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
			else if (obj is Component c) {
				if (c is MonoBehaviour mb) {
					Sleep(mb);
					Finish(mb);
				}
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
			else obj.destroyed = true;
		}

		static void Finish(MonoBehaviour mb)
		{
			StopCoroutines(mb, co => true);
			CancelInvoke(mb, null);
			if (mb.awoken) {
				mb.awoken = false;
				Call(mb, Messages(mb).OnDestroy);
			}
		}

		internal static void DestroyAll(Predicate<GameObject> which)
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.m_Parent == null && which(go)) DestroyNow(go);
		}

		// ---- messages

		internal sealed class MessageSet { public MethodInfo Awake, OnEnable, Start, Update, OnDisable, OnDestroy, OnApplicationFocus; }
		static readonly Dictionary<Type, MessageSet> messageCache = new Dictionary<Type, MessageSet>();

		/// <summary>
		/// These seven are the only messages ever sent; LateUpdate, FixedUpdate, OnApplicationPause
		/// and Unity's other messages are never called here, unlike in Unity.
		/// </summary>
		static MessageSet Messages(MonoBehaviour mb)
		{
			Type t = mb.GetType();
			if (!messageCache.TryGetValue(t, out MessageSet m))
				messageCache[t] = m = new MessageSet {
					Awake = FindMethod(t, "Awake", 0), OnEnable = FindMethod(t, "OnEnable", 0), Start = FindMethod(t, "Start", 0),
					Update = FindMethod(t, "Update", 0), OnDisable = FindMethod(t, "OnDisable", 0), OnDestroy = FindMethod(t, "OnDestroy", 0),
					OnApplicationFocus = FindMethod(t, "OnApplicationFocus", 1),
				};
			return m;
		}

		// A method of any visibility, declared by the class or one of its bases below MonoBehaviour.
		internal static MethodInfo FindMethod(Type t, string name, int paramCount)
		{
			for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == paramCount) return m;
			return null;
		}

		// Calls a message; an exception is logged as the engine does and the loop goes on.
		internal static object Call(object target, MethodInfo m, object[] args = null)
		{
			if (m == null) return null;
			try {
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
				return null;
			}
		}

		internal static void SendFocus(bool focus)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (!mb.destroyed && mb.awoken && mb.isActiveAndEnabled) Call(mb, Messages(mb).OnApplicationFocus, new object[] { focus });
		}

		// ---- invokes

		internal static void Invoke(MonoBehaviour mb, string name, float time)
		{
			invokes.Add(new Invocation { owner = mb, name = name, time = Time.time + time, frame = Time.frameCount });
		}

		internal static void CancelInvoke(MonoBehaviour mb, string name)
		{
			invokes.RemoveAll(i => i.owner == (object)mb && (name == null || i.name == name));
		}

		// ---- coroutines

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (!mb.gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = mb, methodName = methodName };
			co.stack.Push(routine);
			coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour mb, Predicate<Coroutine> which)
		{
			foreach (Coroutine co in coroutines.ToArray())
				if (co.owner == (object)mb && !co.done && which(co)) co.done = true;
		}

		// Runs the coroutine up to its next wait; a yielded IEnumerator runs nested in it.
		static void Step(Coroutine co)
		{
			while (!co.done) {
				IEnumerator top = co.stack.Peek();
				bool moved;
				try {
					moved = top.MoveNext();
				}
				catch (Exception e) {
					Debug.LogException(e);
					moved = false;
					co.stack.Clear();
				}
				if (co.done) return;
				if (!moved) {
					if (co.stack.Count > 0) co.stack.Pop();
					if (co.stack.Count == 0) {
						co.done = true;
						foreach (Coroutine w in coroutines.ToArray())
							if (w.wait == co && !w.done) Step(w);
						return;
					}
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) {
					co.stack.Push(nested);
					continue;
				}
				if (y is Coroutine c && c.done) continue;
				co.wait = y;
				co.frame = Time.frameCount;
				co.resumeTime = y is WaitForSeconds s ? Time.time + s.seconds : 0f;
				return;
			}
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToArray()) {
				if (co.done) continue;
				object w = co.wait;
				bool ready = endOfFrame ? w is WaitForEndOfFrame
					: !(w is WaitForEndOfFrame) && Time.frameCount > co.frame
						&& (w is WaitForSeconds ? Time.time >= co.resumeTime : w is Coroutine c ? c.done : w is WWW www ? www.isDone : true);
				if (ready) Step(co);
			}
			coroutines.RemoveAll(co => co.done);
		}

		// ---- the frame

		static string pendingScene;
		internal static void RequestScene(string name) { pendingScene = name; }

		internal static void Frame(float deltaTime)
		{
			Time.frameCount++;
			// Time moves on by the step the host passes, not by the real time that has elapsed as
			// in Unity.
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Input.BeginFrame();
			MonoBehaviour[] list = behaviours.ToArray();
			foreach (MonoBehaviour mb in list)
				if (!mb.destroyed && mb.awoken && !mb.started && mb.isActiveAndEnabled) {
					mb.started = true;
					if (Call(mb, Messages(mb).Start) is IEnumerator routine) mb.StartCoroutine(routine);
				}
			foreach (MonoBehaviour mb in list)
				if (!mb.destroyed && mb.started && mb.isActiveAndEnabled) Call(mb, Messages(mb).Update);
			foreach (Invocation i in invokes.ToArray())
				if (Time.time >= i.time && Time.frameCount > i.frame && invokes.Remove(i) && !i.owner.destroyed) {
					MethodInfo m = FindMethod(i.owner.GetType(), i.name, 0);
					if (m == null) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.name + " couldn't be called.");
					Call(i.owner, m);
				}
			RunCoroutines(false);
			RunCoroutines(true);
			EndOfFrame();
			if (pendingScene != null) {
				string name = pendingScene;
				pendingScene = null;
				SceneManagement.SceneManager.Load(name);
				EndOfFrame();
			}
			Input.EndFrame();
		}

		static void EndOfFrame()
		{
			foreach (KeyValuePair<Object, float> d in doomed.ToArray())
				if (d.Value <= Time.time && doomed.Remove(d)) DestroyNow(d.Key);
			objects.RemoveAll(go => go.destroyed);
			behaviours.RemoveAll(mb => mb.destroyed);
		}

		internal static void Reset()
		{
			DestroyAll(go => true);
			foreach (GameObject go in objects) {
				foreach (Component c in go.components) c.destroyed = true;
				go.destroyed = true;
			}
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			invokes.Clear();
			doomed.Clear();
			pending.Clear();
			deferDepth = inertDepth = 0;
			pendingScene = null;
			Time.Reset();
			Input.Reset();
		}
	}
}
