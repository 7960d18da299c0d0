using UnityEngine;

/// <summary>
/// Settings screen: the sound toggle and the game center buttons, and a way back to the scene it
/// was opened from.
/// </summary>
public class SettingsScene : SceneScript
{
	public static readonly string sceneName = "Settings";

	/// <summary>
	/// Static so the value survives the scene load between Load and OnBackBtn.
	/// </summary>
	private static string backsceneName;

	public static void Load(SceneScript prevScene, string backscene)
	{
		backsceneName = backscene;
		LoadingScene.LoadLevel(prevScene.popupCanvas, sceneName);
	}

	protected override void Awake()
	{
		base.Awake();
		// The main scene's music goes on playing here.
		bgmId = 0;
		FadeInOutScreen.StartFadeIn(popupCanvas, 0.3f);
	}

	protected override void Start()
	{
		base.Start();

		AnalyticsUtil.OnStartScene("Settings");
	}

	/// <summary>
	/// Back key closes an open popup (the game center dialog) first, then goes back.
	/// </summary>
	protected override void OnEscapeKey()
	{
		PopupUI popup = popupCanvas.GetComponentInChildren<PopupUI>();
		if (popup)
		{
			popup.gameObject.SetActive(false);
		}
		else
		{
			OnBackBtn();
		}
	}

	public void OnBackBtn()
	{
		// Falls back to the main scene when no back scene was given.
		if (string.IsNullOrEmpty(backsceneName)) backsceneName = MainScene.sceneName;
		LoadingScene.LoadLevel(popupCanvas, backsceneName);
	}
}
