/*
 * Fades a full-screen black image on a canvas between transparent and opaque. The static starters
 * reuse the canvas child named FadeInOut or create one. The component then runs a coroutine that
 * eases the alpha each frame. When the fade ends, it calls the callback and destroys the overlay
 * object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class FadeInOutScreen : MonoBehaviour {

    float curAlpha = 0;
    Coroutine curRt = null;
    bool ended = true;

    public static void StartFadeIn(Canvas canvas, float time = 0.2f, Action endFunc = null)
    {
        // Fading in goes from opaque black to transparent, which reveals the canvas.
        StartAction(canvas, time, (comp) => comp.StartFade(1, 0, time, endFunc));
	}
	public static void StartFadeOut(Canvas canvas, float time = 0.2f, Action endFunc = null)
	{
        StartAction(canvas, time, (comp) => comp.StartFade(0, 1, time, endFunc));
	}



    static void StartAction(Canvas canvas, float time, Action<FadeInOutScreen> actionFunc)
    {
        string name = "FadeInOut";
        FadeInOutScreen fio;
        var oldTR = canvas.transform.FindChild(name);
        if (oldTR != null)
            fio = oldTR.GetComponent<FadeInOutScreen>();
        else {
            var img = UIUtil.AddFullScreenImage(canvas.GetComponent<RectTransform>(), name, Color.black);
            var go = img.gameObject;
            var tr = go.GetComponent<RectTransform>();
            tr.localPosition += new Vector3(0, 0, -3);
            fio = go.AddComponent<FadeInOutScreen>();
        }
        actionFunc(fio);
    }

    private void UpdateAlpha() {
        var img = GetComponent<Image>();
        var c = img.color;
        c.a = curAlpha;
        img.color = c;
    }
    private void StartFade(float fromAlpha, float toAlpha, float time, Action endFunc = null) {
        if (curRt != null) StopCoroutine(curRt);
        float startAlpha = fromAlpha;
        if (!ended) {
            // A fade that is interrupted midway starts from the current alpha, and its time is
            // scaled to the distance left. For example, a fade in stopped at alpha 0.4 and turned
            // into a 0.2 s fade out has remaining = (1 - 0.4) / (1 - 0) = 0.6, so it runs for 0.12
            // s.
            float remaining = Mathf.Clamp01((toAlpha - curAlpha) / (toAlpha - fromAlpha));
            startAlpha = curAlpha;
            time *= remaining;
        }
        curAlpha = startAlpha;
        time = Mathf.Max(time, 1E-3f);

        ended = false;
        
        if (time < 1E-3f)
            EndFade(endFunc);
        else {
            UpdateAlpha();
            curRt = StartCoroutine(UpdateRt(startAlpha, toAlpha, time, endFunc));
        }
    }
    private void EndFade(Action endFunc) {
        ended = true;
        if (endFunc != null) 
            endFunc();

        Destroy(gameObject);
    }

    IEnumerator UpdateRt(float startAlpha, float endAlpha, float timeLength, Action endFunc) {

        float curTime = 0;

        while (curTime < timeLength) {
            yield return new WaitForEndOfFrame();
            curTime += Time.deltaTime;
            // Once curTime reaches timeLength the ratio is at least 1, so the last step lands on
            // endAlpha before EndFade runs.
            curAlpha = Mathf.SmoothStep(startAlpha, endAlpha, curTime / timeLength);
            UpdateAlpha();
        }
        EndFade(endFunc);
    }

}
