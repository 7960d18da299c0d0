/*
 * Registers the DialogUI components on its direct children and finds them by GameObject name. It
 * keeps the open ones in the order they were opened, so the last one opened is CurrentDialog and
 * HideDialog closes it.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class DialogUISystem : MonoBehaviour {
    
    List<DialogUI> dialogs = new List<DialogUI>();
	List<DialogUI> openDialogs = new List<DialogUI>();

    public DialogUI CurrentDialog
    {
        get {
            return openDialogs.Count > 0 ? openDialogs [openDialogs.Count - 1] : null;
        }
    }

	void Awake () {
        for (int i = 0; i < transform.childCount; ++i)
        {
            DialogUI ui = transform.GetChild(i).GetComponent<DialogUI>();
            if (ui != null)
            {
                dialogs.Add(ui);
                ui.system = this;
            }
        }
	}

	public void OnOpenDialog(DialogUI dlg)
	{
		if (dlg != null)
			openDialogs.Add (dlg);
	}
	
    /// <summary>
    /// Removes only the first match; a dialog's visible flag keeps it from being added twice.
    /// </summary>
    public void OnCloseDialog(DialogUI dlg)
    {
        openDialogs.Remove (dlg);
    }

    public void HideDialog()
    {
        if (CurrentDialog != null)
            CurrentDialog.CloseDialog();
    }
	
	
    public DialogUI FindDialog(string name)
    {
        foreach (DialogUI dlg in dialogs)
        {
            if (dlg.name == name)
                return dlg;
        }
        return null;
    }


    /// <summary>
    /// Returns null when no child has that name or the dialog is not a T. Otherwise beforeOpen runs
    /// first, so it can set up the dialog before it fades in.
    /// </summary>
    public DialogUI OpenDialog<T>(string name, Action<T> beforeOpen) where T : DialogUI
    {
        T dlg = FindDialog(name) as T;
        if (dlg != null)
        {
            beforeOpen(dlg);
            dlg.OpenDialog(null);
        }
        return dlg;
    }

    
}
