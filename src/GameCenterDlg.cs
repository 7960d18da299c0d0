using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game center menu opened by a connected login button: its GameCenterBtn children show the
/// leaderboard and the achievements or log out.
/// </summary>
public class GameCenterDlg : PopupUI {
	
	public Button closeBtn;
	
	/// <summary>
	/// Calling this again with the same name closes the open dialog.
	/// </summary>
	public static void ToggleDialog( Canvas popupCanvas, string name )
	{
		GameCenterDlg p = FindDialog< GameCenterDlg >( popupCanvas, name );
		
		if( p == null )
		{
			GameCenterDlg prefab = GameResources.Instance.gameCenterDlg;
			if( prefab == null ) return;
			p = CreateDialog( popupCanvas, prefab, name );
		}
		
		p.Toggle();
	}
	
	void Awake()
	{
		closeBtn.onClick.AddListener( Hide );
	}
	
	public void Hide()
	{
		UIUtil.FadeTo( this, gameObject, 0, 0.3f, () => { gameObject.SetActive( false ); } );
	}
	
	public void Show()
	{
		UIUtil.FadeFromTo( this, gameObject, 0, 1, 0.3f );
	}
	
	public void Toggle()
	{
		if( gameObject.activeSelf )
		{
			Hide();
		}
		else
		{
			Show();
		}
	}
}
