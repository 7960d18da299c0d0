/*
 * Pops up short floating text over a world position. CreateFx maps the point into the UI root's
 * units and creates a holder carrying a TextFx. That TextFx builds a Text child and destroys the
 * holder after timelen seconds. Each frame the text rises 50 units and fades on a squared progress
 * curve.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextFx : MonoBehaviour {

	float timelen = 0.5f;
	CanvasGroup textCg;
	float time;
	Vector3 pos1, pos2;

	public static void CreateFx(RectTransform uiFxRoot, Vector3 pos, string txt, Color color)
	{
		Vector2 camPixelSize = Camera.main.pixelRect.size;
		Vector2 pixelPos = RectTransformUtility.WorldToScreenPoint (Camera.main, pos);
		// Screen pixels are scaled to the root's rect: x = 540 on a 1080-pixel-wide camera with a
		// 720-wide root becomes 360.
		pixelPos.x *= uiFxRoot.rect.width / camPixelSize.x;
		pixelPos.y *= uiFxRoot.rect.height / camPixelSize.y;

		GameObject go = new GameObject ();
		var rt = go.AddComponent<RectTransform> ();
		rt.SetParent (uiFxRoot);
		rt.localPosition = pixelPos;
		rt.localScale = Vector3.one;
		rt.localRotation = Quaternion.identity;
		rt.sizeDelta = Vector2.one * 100;
		go.name = "TextFx";

		TextFx fx = go.AddComponent<TextFx> ();
		fx.StartFx (pos, txt, color);
	}

	void StartFx(Vector3 pos, string txt, Color color)
	{
		gameObject.layer = LayerMask.NameToLayer ("UI");

		var text = CreateNumber (transform);
		text.transform.localPosition = Vector3.up * 100;
		text.color = color;
		text.text = txt;

		// Destruction is scheduled on the holder, so the Text child goes with it.
		Destroy (gameObject, timelen);
		pos1 = text.transform.localPosition;
		pos2 = pos1 + Vector3.up * 50f; 

		textCg = text.gameObject.AddComponent<CanvasGroup> ();
		textCg.blocksRaycasts = false;
		textCg.interactable = false;

		// Running one step now places and fades the text in the frame it is created.
		UpdateMotion ();

	}

	Text CreateNumber(Transform parent)
	{
		GameObject go = new GameObject ();
		go.name = "Text";
		go.layer = gameObject.layer;
		var rt = go.AddComponent<RectTransform> ();
		rt.SetParent (parent);
		rt.localScale = Vector3.one;
		rt.localPosition = Vector3.zero;
		rt.sizeDelta = Vector2.one * 30;

		var text = go.AddComponent<Text> ();
		text.font = GameResources.Instance.numberFont;
		text.fontSize = 48;
		text.alignment = TextAnchor.MiddleCenter;
		text.horizontalOverflow = HorizontalWrapMode.Overflow;
		text.verticalOverflow = VerticalWrapMode.Overflow;

		var shadow = go.AddComponent<UnityEngine.UI.Shadow> ();
		shadow.effectDistance = new Vector2 (2, -2);
		return text;
	}


	void Update () {
		UpdateMotion ();
	}

	void UpdateMotion(){
		if (textCg == null)
			return;
		
		time += Time.deltaTime;

		float progress = time / timelen;
		// Squaring makes the motion start slowly: at 0.25 s of 0.5, p2 is 0.25, so the text has
		// risen 12.5 units and alpha is 0.75.
		float p2 = Mathf.Clamp01 (progress * progress);
		textCg.transform.localPosition = Vector3.Lerp (pos1, pos2, p2);
		textCg.alpha = 1 - p2;
	}
}
