/*
 * Keeps the play HUD in step with the listener each frame. It derives a NotPlaying, Playing or
 * Paused state, and only when that state changes does it show or hide the pause and resume buttons
 * and fade the pause overlay. Score, coin and page texts are rewritten every frame, and losing
 * application focus presses pause.
 */
using UnityEngine;
using UnityEngine.UI;

public interface PlaySceneUIListener {
	int ScoreCount { get; set; }
	int CoinCount { get; }
	bool IsPlaying ();
	bool IsPaused ();
	int PageCount { get; }

	void OnPauseBtn ();
	void OnResumeBtn ();
}

public class PlaySceneUI : MonoBehaviour {
	enum State {
		None,
		NotPlaying,
		Playing,
		Paused
	}
	State state;
	State prevState;

	private static readonly float animationTimeLength = 0.2f;

	public UIShowHideControl pauseBtn;
	public UIShowHideControl resumeBtn;
	public GameObject pausedScreenFader;
	public Text scoreText;
	public Text coinText;
	public Text pageNumText;
	public UIShowHideGroup uiGroup;
	public PlaySceneUIListener listener;

	void Start() {
		pausedScreenFader.SetActive (false);
	}

	public void UpdateScore() {
		scoreText.text = listener.ScoreCount.ToString ("N0");
	}

	public void UpdateCoin() {
		coinText.text = listener.CoinCount.ToString ("N0");
	}

	bool UpdateState() {
		State newState;

		if (listener.IsPlaying ()) {
			if (listener.IsPaused ()) {
				newState = State.Paused;
			} else {
				newState = State.Playing;
			}
		} else {
			newState = State.NotPlaying;
		}

		// prevState is kept so that Update can tell a resume apart from a game start.
		if (state != newState) {
			prevState = state;
			state = newState;
			return true;
		}

		return false;
	}

	// Update is called once per frame
	public void Update () {
		bool stateChanged = UpdateState ();
		// Relies on enum order: Playing and Paused both count as play states.
		bool displayPlayState = state >= State.Playing;

		if (displayPlayState) {
			pageNumText.enabled = true;
			pageNumText.text = listener.PageCount.ToString ("N0") + "p";
		} else {
			pageNumText.enabled = false;
		}

		bool isPaused = displayPlayState && listener.IsPaused ();

		if (stateChanged) {
			switch (state) {
			case State.Playing:
				pauseBtn.Show (0.5f, 0f);
				resumeBtn.Hide (0.5f);
				if (prevState == State.Paused) {
					// The overlay fades out only when leaving Paused; coming from any other state
					// it is simply hidden.
					UIUtil.FadeTo (this, pausedScreenFader, 0f, animationTimeLength, delegate() {
						pausedScreenFader.SetActive (false);
					});
				} else {
					pausedScreenFader.SetActive (false);
				}

				break;
			case State.Paused:
				pauseBtn.Hide (0.5f);
				resumeBtn.Show (0.5f, 0f);
				UIUtil.FadeFromTo (this, pausedScreenFader, 0f, 1f, animationTimeLength, null);
				break;
			default:
				pauseBtn.Hide (0.5f);
				resumeBtn.Hide (0.5f);
				pausedScreenFader.SetActive (false);
				break;
			}
		}

		UpdateScore ();
		UpdateCoin ();
		uiGroup.SetVisible (displayPlayState);
	}

	public void OnPauseBtn() {
		Analytics.MonoSingleton<Analytics.Flurry>.Instance.LogEvent ("pause game");
		listener.OnPauseBtn ();
	}

	public void OnResumeBtn() {
		listener.OnResumeBtn ();
	}

	void OnApplicationFocus (bool focus) {
		if (!focus) {
			// This goes through OnPauseBtn, so the pause event is logged each time focus is lost,
			// even if the game is not running.
			OnPauseBtn ();
		}
	}
}
