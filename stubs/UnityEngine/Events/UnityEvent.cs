// Stand-in for the Unity engine: UnityEvent and UnityAction (listeners kept as delegates).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	[Serializable]
	public abstract class UnityEventBase
	{
		/// <summary>
		/// Only listeners added in code are kept; Unity also calls persistent listeners set up in
		/// the inspector.
		/// </summary>
		internal readonly List<Delegate> listeners = new List<Delegate>();

		protected void AddDelegate(Delegate call) { listeners.Add(call); }
		protected void RemoveDelegate(Delegate call) { listeners.Remove(call); }
		protected Delegate[] Listeners { get { return listeners.ToArray(); } }
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { AddDelegate(call); }
		public void RemoveListener(UnityAction call) { RemoveDelegate(call); }
		public void Invoke()
		{
			foreach (Delegate d in Listeners) ((UnityAction)d)();
		}
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { AddDelegate(call); }
		public void RemoveListener(UnityAction<T0> call) { RemoveDelegate(call); }
		public void Invoke(T0 arg0)
		{
			foreach (Delegate d in Listeners) ((UnityAction<T0>)d)(arg0);
		}
	}
}
