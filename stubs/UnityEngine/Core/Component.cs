// Stand-in for the Unity engine: Component, Behaviour and MonoBehaviour (invokes and coroutines).
using System.Collections;

namespace UnityEngine
{
	/// <summary>
	/// Component, Behaviour and MonoBehaviour as thin handles over Runtime. A component takes its
	/// GameObject from Runtime.constructing when it is built. Setting enabled, invokes and
	/// coroutines are handed to Runtime, so they run only as Runtime drives them.
	/// </summary>
	public class Component : Object
	{
		internal GameObject m_GameObject;

		public Component() { m_GameObject = Runtime.constructing; }

		internal override string GetName() { return m_GameObject.name; }
		internal override void SetName(string value) { m_GameObject.name = value; }

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }
		public bool CompareTag(string tag) { return m_GameObject.CompareTag(tag); }

		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return m_GameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
	}

	public class Behaviour : Component
	{
		internal bool m_Enabled = true;

		public bool enabled { get { return m_Enabled; } set { Runtime.SetEnabled(this, value); } }
		public bool isActiveAndEnabled { get { return m_Enabled && m_GameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, onEnableCalled, started;

		public void Invoke(string methodName, float time) { Runtime.Invoke(this, methodName, time); }
		public void CancelInvoke(string methodName) { Runtime.CancelInvoke(this, methodName); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Runtime.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			var m = Runtime.FindMethod(GetType(), methodName, value == null ? 0 : 1) ?? Runtime.FindMethod(GetType(), methodName, 1);
			if (m == null) {
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null);
			return Runtime.StartCoroutine(this, routine, methodName);
		}
		public void StopCoroutine(Coroutine routine) { Runtime.StopCoroutines(this, c => c == routine); }
		public void StopCoroutine(string methodName) { Runtime.StopCoroutines(this, c => c.methodName == methodName); }
	}
}
