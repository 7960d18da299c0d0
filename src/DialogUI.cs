/*
 * Fades one dialog panel in and out through a CanvasGroup and reports each open and close to a
 * DialogUISystem, which keeps the stack of open dialogs; subclasses react through OnWillOpen,
 * OnOpen and OnChangeDialogAlpha.
 */
using UnityEngine;
using UnityEngine.UI;
using System;



public class DialogUI : MonoBehaviour
{
    /// <summary>
    /// Must be set before OpenDialog is called; DialogUISystem.Awake assigns it for dialogs that
    /// are its direct children.
    /// </summary>
    [NonSerialized]
    public DialogUISystem system;

    Action onHide;

    CanvasGroup canvasGroup;
    bool visible = false;
    Coroutine hiding;

    [NonSerialized]
    public float openTime = 0.5f;

    // Use this for initialization
    protected virtual void Awake () {
        canvasGroup = GetComponent <CanvasGroup>();
        if (canvasGroup == null)
            canvasGroup = gameObject.AddComponent<CanvasGroup>();
    }

    protected virtual void Start () {
	}

    public void OpenDialog(Action onHide)
    {
        if (visible)
            return;
		visible = true;
		this.onHide = onHide;
		// A fade-out still running from a close would hide the reopened dialog.
		if (hiding != null)
			StopCoroutine (hiding);
		gameObject.SetActive (true);

        system.OnOpenDialog (this);
        OnWillOpen();
        if(openTime > 0)
            AniUtil.StartSmoothLerp(this, openTime, (t) => OnChangeDialogAlpha( t), () => OnOpen());
		else {
			OnChangeDialogAlpha(1);
			OnOpen();
        }
    }
    
    public void CloseDialog()
    {
        if (!visible)
            return;
		visible = false;
		
		// Cleared before the callback runs, so a callback that reopens this dialog keeps the new
		// onHide it passes in.
		System.Action _onHide = this.onHide;
		this.onHide = null;

        hiding = AniUtil.StartSmoothLerp(this, 0.5f, (t) => {
            OnChangeDialogAlpha (1 - t);
        }, () =>
        {
            gameObject.SetActive (false);
        });
        // The callback runs right away, not after the fade, and only after the system has dropped
        // this dialog from its open list.
        system.OnCloseDialog(this);
		if(_onHide != null)
			_onHide();

    }

    protected virtual void OnWillOpen()
    {
    }

    protected virtual void OnOpen()
    {

    }

    protected virtual void OnChangeDialogAlpha(float a)
    {
        canvasGroup.alpha = a;
    }
}
