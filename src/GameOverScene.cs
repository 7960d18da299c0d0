/*
 * Runs the result screen inside the play scene. When PlayScene marks it active, OnActiveScene
 * fills the coin, score, bonus and best-score labels from GameData's last result, pauses
 * PageManager, and tilts the main camera down while raising the background camera. When it is
 * deactivated it unpauses and tweens both cameras back. showInstant, set by PlayScene when
 * returning from another scene, skips the delayed animation.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameOverScene : GameSceneControl {
	public PlayerView characterLink;
	public Text coinCountLink;
	public RawImage coinBonusCharImg;
	public Text coinBonusText;
	public Image coinx2ByAds;

	public Text scoreLink;
	public RawImage scoreBonusCharImg;
	public Text scoreBonusText;
	public Text bestScoreLink;
	public UIShowHideGroup uiGroup;
	public GachaButton gachaBtn;
	public AchievementsButton achievementsBtn;
	public ButtonControl shareBtn; 

	public Camera backgroundCam;
	Vector3 originalBgCamPos;
	Vector3 gameOverBgCamPos;
	public bool showInstant { get; set; }

	LastGameResult gameResult;
	Vector3 originalCamRot;
	Vector3 hideCamRot;

	void Start() {
		originalCamRot = Camera.main.transform.rotation.eulerAngles;
		// The tilt target is 50 degrees less on the X axis than the gameplay rotation, and the
		// background camera moves 10 units up.
		hideCamRot = originalCamRot - Vector3.right * 50.0f;

		originalBgCamPos = backgroundCam.transform.position;
		gameOverBgCamPos = originalBgCamPos + Vector3.up * 10.0f;
		gachaBtn.OnClick (OnGachaBtn);
		shareBtn.OnClick (OnShareBtn);
	}

	public override void OnActiveScene ()
	{
		if (IsActiveScene) {
			gameResult = GameData.Instance.lastGameResult;
			AnalyticsUtil.OnStartScene ("GameResult " + gameResult.Result.gameMode);
			coinCountLink.text = gameResult.Result.CoinCount.ToString ("N0");

			// The character image and percent appear only for a positive bonus; otherwise the
			// texture is cleared so an earlier result's image does not linger.
			if (gameResult.Result.CoinBonusPercent > 0) {
				coinBonusCharImg.texture = GameResources.Instance.GetTextureByCharacterIndex (gameResult.Result.CharacterIndex);
				coinBonusText.text = gameResult.Result.CoinBonusPercent.ToString () + "%";
				coinBonusCharImg.enabled = true;
				coinBonusText.enabled = true;
			} else {
				coinBonusCharImg.texture = null;
				coinBonusCharImg.enabled = false;
				coinBonusText.enabled = false;
			}
			coinx2ByAds.enabled = gameResult.Result.coinx2ByAds;

			scoreLink.text = gameResult.Result.Score.ToString ("N0");
			if (gameResult.Result.ScoreBonusPercent > 0) {
				scoreBonusCharImg.texture = GameResources.Instance.GetTextureByCharacterIndex (gameResult.Result.CharacterIndex);
				scoreBonusText.text = gameResult.Result.ScoreBonusPercent.ToString () + "%" ;
				scoreBonusCharImg.enabled = true;
				scoreBonusText.enabled = true;
			} else  {
				scoreBonusCharImg.texture = null;
				scoreBonusCharImg.enabled = false;
				scoreBonusText.enabled = false;
			}

			bestScoreLink.text = gameResult.BestScore.ToString ("N0");

			achievementsBtn.UpdateView ();

			UpdateCharacterTexture ();
			PageManager.Instance.Paused = true;

			// The flag is cleared so only the first activation after a scene return is instant;
			// later game overs animate.
			if (showInstant) {
				showInstant = false;
				uiGroup.ShowInstant ();
				Camera.main.transform.rotation = Quaternion.Euler (hideCamRot);
				backgroundCam.transform.position = gameOverBgCamPos;
			} else {
				uiGroup.SetVisible (true);
				// Started by name so StopCoroutine("ShowSequence") on deactivation can cancel it
				// before the tilt happens.
				StartCoroutine ("ShowSequence");
			}
		} else {
			PageManager.Instance.Paused = false;

			// Tweens over 0.5 s back to the values captured in Start.
			StopCoroutine ("ShowSequence");
			iTween.RotateTo (Camera.main.gameObject, iTween.Hash ("rotation", originalCamRot, "time", 0.5f, "easetype", "easeOutQuad"));
			iTween.MoveTo (backgroundCam.gameObject, iTween.Hash ("position", originalBgCamPos, "time", 0.5f, "easetype", "easeOutQuad"));
			uiGroup.SetVisible (false);
		}
	}

	IEnumerator ShowSequence() {
		// Keeps the gameplay framing for 2 seconds before tilting.
		yield return new WaitForSeconds(2.0f);

		iTween.RotateTo (Camera.main.gameObject, 
			iTween.Hash ("rotation", hideCamRot, "time", 0.5f, "easetype", "easeInQuad"));
		iTween.MoveTo (backgroundCam.gameObject, 
			iTween.Hash ("position", gameOverBgCamPos, "delay", 0.1f, "time", 0.5f, "easetype", "easeOutQuad"));
		yield return new WaitForSeconds(0.5f);
	}

	/// <summary>
	/// Updates the character texture.
	/// </summary>
	private void UpdateCharacterTexture() {
		characterLink.LoadResource(GameData.Instance.CurrentCharacter);
	}

	public void OnHomeBtn() {
		MainScene.Load (playScene);
	}

	public void OnShareBtn() {
		// Shares the best score, not this game's score; both callbacks do nothing.
		ShareScorePopup.ShareScore (SceneScript.Current.popupCanvas, gameResult.BestScore, () => {}, () => {});
	}

	public void OnGachaBtn() {
		// PlayScene.StartScene opens the result screen instantly when the previous scene was the
		// gacha scene, so returning lands back here.
		GachaScene.Load (playScene, PlayScene.sceneName);
	}
}
