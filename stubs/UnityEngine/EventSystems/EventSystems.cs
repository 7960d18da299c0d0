// Stand-in for the Unity engine: UnityEngine.EventSystems (event data, handlers, EventSystem, EventTrigger).
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
		protected virtual void OnRectTransformDimensionsChange() { }

		public virtual bool IsActive() => isActiveAndEnabled;
	}

	public class EventSystem : UIBehaviour
	{
		[SerializeField] int m_DragThreshold = 5;

		// The most recently enabled event system.
		public static EventSystem current { get; set; }

		public int pixelDragThreshold { get => m_DragThreshold; set => m_DragThreshold = value; }

		void OnEnable() { current = this; }
		/// <summary>
		/// Disabling the current event system leaves none here even when another one is still
		/// enabled; Unity falls back to another enabled event system.
		/// </summary>
		void OnDisable() { if (current == this) current = null; }
	}

	public class BaseEventData
	{
		// The event system that sent the event has no part in what its handlers read.
		public BaseEventData(EventSystem eventSystem) { }
	}

	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

		public Vector2 position { get; set; }
		public Vector2 delta { get; set; }
		public Vector2 pressPosition { get; set; }
	}

	public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }

	/// <summary>
	/// Six kinds exist here; Unity's EventTriggerType also has pointer enter and exit, scroll,
	/// select, submit and more.
	/// </summary>
	public enum EventTriggerType { PointerDown, PointerUp, PointerClick, Drag, BeginDrag, EndDrag }

	// Calls the callbacks of its entries whose eventID matches the event received.
	public class EventTrigger : MonoBehaviour, IPointerClickHandler
	{
		[Serializable]
		public class TriggerEvent : UnityEvent<BaseEventData> { }

		[Serializable]
		public class Entry
		{
			public EventTriggerType eventID = EventTriggerType.PointerClick;
			public TriggerEvent callback = new TriggerEvent();
		}

		[SerializeField] List<Entry> m_Delegates;

		public List<Entry> triggers
		{
			get => m_Delegates ??= new List<Entry>();
			set => m_Delegates = value;
		}

		void Execute(EventTriggerType id, BaseEventData eventData)
		{
			foreach (var e in triggers.ToArray())
				if (e.eventID == id && e.callback != null) e.callback.Invoke(eventData);
		}

		/// <summary>
		/// Only the click method is reached through a handler interface here; in Unity EventTrigger
		/// implements the handler interface for each of these events.
		/// </summary>
		public virtual void OnPointerDown(PointerEventData eventData) => Execute(EventTriggerType.PointerDown, eventData);
		public virtual void OnPointerUp(PointerEventData eventData) => Execute(EventTriggerType.PointerUp, eventData);
		public virtual void OnPointerClick(PointerEventData eventData) => Execute(EventTriggerType.PointerClick, eventData);
		public virtual void OnBeginDrag(PointerEventData eventData) => Execute(EventTriggerType.BeginDrag, eventData);
		public virtual void OnDrag(PointerEventData eventData) => Execute(EventTriggerType.Drag, eventData);
		public virtual void OnEndDrag(PointerEventData eventData) => Execute(EventTriggerType.EndDrag, eventData);
	}
}
