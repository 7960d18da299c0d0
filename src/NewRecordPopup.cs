/*
 * New-record popup with share buttons and an ad button. ShowNewRecord fills in the message, the
 * share post and the reward text, and stores the callbacks. When an ad finishes, the popup closes,
 * and onAdsOk runs once, on success only.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class NewRecordPopup : SharePopupBase, AdsButtonContext{
	public Text messageText;
	public Text rewardText;
	public AdsButton adsBtn;
	
	private Action onAdsOk;
	
	public static void ShowNewRecord( Canvas popupCanvas, int score, string reward, Action onAdsOk=null, Action onClose=null )
	{
        string messageFmt = Translations.Instance.GetTextValue("New Record/DialogMessageFmt");
		string message = string.Format(messageFmt, score);

        string postFmt = Translations.Instance.GetTextValue("New Record/PostMessageFmt");
		string post = string.Format(postFmt, score);

        NewRecordPopup p = GetDialog< NewRecordPopup >( popupCanvas, "NewRecordPopup" );
		p.rewardText.text = reward;
		p.onAdsOk = onAdsOk;
		p.onClose = onClose;
		p.messageText.text = message;
		p.postMessage = post;
		p.url = Translations.Instance.GetTextValue("ShareScore/URL");
		p.Show();
	}
	
	protected override void Awake()
	{
		base.Awake();
		adsBtn.context = this;
	}
	
	bool AdsButtonContext.CanShowAds()
	{
		return true;
	}
	void AdsButtonContext.OnShowAds()
	{
	}
	void AdsButtonContext.OnShowAdsResult( AdsHelper.Result result )
	{
		// Hide runs any pending onClose before onAdsOk is considered.
		Hide();
	
		if( AdsHelper.IsSucceeded( result ) )
		{
			if( onAdsOk != null )
			{
				onAdsOk();
				onAdsOk = null;
			}
		}
	}
}
