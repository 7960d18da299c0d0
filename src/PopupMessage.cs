/*
 * Base for popups that close on any click. ShowDialog reuses or creates a named instance. Show
 * fades it in over showTime and then calls OnShow, and Hide fades it out, deactivates it and then
 * calls OnHide, so subclasses hook those two methods.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PopupMessage : PopupUI, IPointerClickHandler
{
    protected float showTime = 0.3f;

    public static void ShowDialog(Canvas popupCanvas, string name, PopupMessage prefab)
    {
        PopupMessage p = FindDialog<PopupMessage>(popupCanvas, name);
        if (p == null)
        {
            p = CreateDialog(popupCanvas, prefab, name);
        }
        p.Show();
    }

    protected virtual void Awake()
    {
    }
    
    void IPointerClickHandler.OnPointerClick(PointerEventData d)
    {
        OnClickBg();
    }
    
    public virtual bool Hide()
    {
        UIUtil.FadeTo(this, gameObject, 0, 0.3f, () => { gameObject.SetActive(false); OnHide(); });
        return true;
    }
    
    public virtual bool Show()
    {
        UIUtil.FadeFromTo(this, gameObject, 0, 1, showTime, () => { OnShow(); });
        return true;
    }
    
    protected virtual void OnShow()
    {
    }
    
    protected virtual void OnHide()
    {
    }
    
    /// <summary>
    /// Any click on the popup plays the button sound and hides it.
    /// </summary>
    protected virtual void OnClickBg()
    {
        AudioFx.OnButtonClick();
        Hide();
    }
}
