/*
 * Shows recent log lines in a popup. The first Show hooks a static handler on
 * Application.logMessageReceived that keeps the last 30 messages in a shared queue and counts
 * every message received. Each open popup compares that count with the one it last drew and
 * rebuilds its text only when they differ.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// A debug popup listing the latest log messages, the newest last. Messages are kept from the
/// first Show on, and the open popup follows new ones.
/// </summary>
public class LogViewPopup : PopupUI {
	
	public Text logText;
	public Button closeBtn;
	
	static readonly int maxMessages = 30;
	static Queue< string > messages;
	static int receivedCount;
	
	/// <summary>
	/// -1 can never equal the count, which starts at 0, so the first Update always draws.
	/// </summary>
	int shownCount = -1;
	
	public static void Show( Canvas popupCanvas )
	{
		StartCapture();
		
		string name = "LogViewPopup";
		var p = FindDialog< LogViewPopup >( popupCanvas, name );
		if( p == null )
		{
			GameObject prefab = Resources.Load< GameObject >( "prefab_ui/LogViewPopup" );
			if( prefab == null ) return;
			p = CreateDialog( popupCanvas, prefab.GetComponent< LogViewPopup >(), name );
		}
		p.transform.SetAsLastSibling();
		p.UpdateText();
		UIUtil.FadeFromTo( p, p.gameObject, 0, 1, 0.3f );
	}
	
	static void StartCapture()
	{
		// The handler is added only once and never removed, so messages are kept for the rest of
		// the run.
		if( messages != null ) return;
		messages = new Queue< string >();
		Application.logMessageReceived += ( condition, stackTrace, type ) =>
		{
			messages.Enqueue( string.Format( "[{0}] {1}", type, condition ) );
			while( messages.Count > maxMessages ) messages.Dequeue();
			// The count keeps rising after the queue is full at 30, so a new message is still
			// noticed.
			receivedCount++;
		};
	}
	
	void Awake()
	{
		closeBtn.onClick.AddListener( Hide );
	}
	
	void Update()
	{
		if( shownCount != receivedCount ) UpdateText();
	}
	
	void UpdateText()
	{
		shownCount = receivedCount;
		logText.text = string.Join( "\n", messages.ToArray() );
	}
	
	public void Hide()
	{
		UIUtil.FadeTo( this, gameObject, 0, 0.3f, () => { gameObject.SetActive( false ); } );
	}
}
