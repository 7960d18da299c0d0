/*
 * Turns pointer events on a UI rectangle into world points on the horizontal plane through the
 * origin, and passes them to a single callback. Start registers four EventTrigger handlers, and
 * each calls OnMousePos with a state code: 0 on press, 1 while dragging, 2 on release or drag end.
 */
using UnityEngine;

public class InputControl : MonoBehaviour {
	public RectTransform inputArea;
	public System.Action<Vector3, int> onInput;

	Plane inputPlane = new Plane(Vector3.up, Vector3.zero);

	// Use this for initialization
	void Start () {
		var et = MeshRendererUtil.GetOrAddComponent<UnityEngine.EventSystems.EventTrigger> (inputArea.gameObject);

		UIUtil.AddDelegate (et, UnityEngine.EventSystems.EventTriggerType.PointerDown, delegate(UnityEngine.EventSystems.BaseEventData e) {
			OnMousePos (e, 0);
		});

		UIUtil.AddDelegate (et, UnityEngine.EventSystems.EventTriggerType.PointerUp, delegate(UnityEngine.EventSystems.BaseEventData e) {
			OnMousePos (e, 2);
		});

		UIUtil.AddDelegate (et, UnityEngine.EventSystems.EventTriggerType.Drag, delegate(UnityEngine.EventSystems.BaseEventData e) {
			OnMousePos (e, 1);
		});

		UIUtil.AddDelegate (et, UnityEngine.EventSystems.EventTriggerType.EndDrag, delegate(UnityEngine.EventSystems.BaseEventData e) {
			OnMousePos (e, 2);
		});
	}

	void OnMousePos(UnityEngine.EventSystems.BaseEventData ed, int state) {
		var pe = ed as UnityEngine.EventSystems.PointerEventData;
		if(onInput == null) {
			return;
		}

		var ray = Camera.main.ScreenPointToRay(pe.position);
		float hitDist;
		// A ray that is parallel to the y = 0 plane, or that points away from it, misses, and then
		// no callback fires for that event.
		if(inputPlane.Raycast(ray, out hitDist)) {
			Vector3 pos = ray.GetPoint(hitDist);
			onInput(pos, state);
		}
	}
}
