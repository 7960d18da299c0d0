using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using System;
using System.Collections;

public static class UIUtil
{
	public static void AddDelegate(EventTrigger et, EventTriggerType type, UnityAction<BaseEventData> action)
	{
		var entry = new EventTrigger.Entry();
		entry.eventID = type;
		entry.callback.AddListener(action);
		et.triggers.Add(entry);
	}

	/// <summary>
	/// Activates go and fades its CanvasGroup from the current alpha to 'to' over time, on owner's
	/// coroutine; then calls onEnd. A fade already running is not stopped.
	/// </summary>
	public static void FadeTo(MonoBehaviour owner, GameObject go, float to, float time, Action onEnd = null)
	{
		go.SetActive(true);
		var cg = GetCanvasGroup(go);
		owner.StartCoroutine(Fade(cg, cg.alpha, to, time, onEnd));
	}

	public static void FadeFromTo(MonoBehaviour owner, GameObject go, float from, float to, float time, Action onEnd = null)
	{
		go.SetActive(true);
		var cg = GetCanvasGroup(go);
		cg.alpha = from;
		owner.StartCoroutine(Fade(cg, from, to, time, onEnd));
	}

	static CanvasGroup GetCanvasGroup(GameObject go)
	{
		return MeshRendererUtil.GetOrAddComponent<CanvasGroup>(go);
	}

	static IEnumerator Fade(CanvasGroup cg, float from, float to, float time, Action onEnd)
	{
		for (float t = 0; t < time; t += Time.deltaTime)
		{
			cg.alpha = Mathf.Lerp(from, to, t / time);
			yield return null;
		}
		cg.alpha = to;
		if (onEnd != null)
			onEnd();
	}

	/// <summary>
	/// A new child of parent named name: an Image of color stretched over the whole parent.
	/// </summary>
	public static Image AddFullScreenImage(RectTransform parent, string name, Color color)
	{
		var go = new GameObject(name);
		var tr = go.AddComponent<RectTransform>();
		tr.SetParent(parent, false);
		tr.anchorMin = Vector2.zero;
		tr.anchorMax = Vector2.one;
		tr.sizeDelta = Vector2.zero;
		tr.localPosition = Vector3.zero;
		tr.localScale = Vector3.one;
		var img = go.AddComponent<Image>();
		img.color = color;
		return img;
	}
}
