/*
 * Score-sharing popup. ShareScore formats the dialog and post text from translated strings, with
 * the score as their first argument. It then fetches the single instance through GetDialog, sets
 * the callbacks and share URL, and shows it.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ShareScorePopup : SharePopupBase{
	public Text messageText;
	
	public static void ShareScore( Canvas popupCanvas, int score, Action onShareOk=null, Action onClose=null ){
        string messageFmt = Translations.Instance.GetTextValue("ShareScore/DialogMessageFmt");
		string message = string.Format(messageFmt, score);

        string postFmt = Translations.Instance.GetTextValue("ShareScore/PostMessageFmt");
		string post = string.Format(postFmt, score);

		ShareScorePopup p = GetDialog< ShareScorePopup >( popupCanvas, "ShareScorePopup" );
		p.onShareOk = onShareOk;
		p.onClose = onClose;
		p.messageText.text = message;
		p.postMessage = post;
		p.url = Translations.Instance.GetTextValue("ShareScore/URL");
		p.Show();
	}
}
