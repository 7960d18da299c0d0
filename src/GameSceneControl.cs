/*
 * Base for the sub-screens that PlayScene switches between. Every assignment to IsActiveScene
 * calls OnActiveScene, even when the value is unchanged.
 */
using UnityEngine;

public class GameSceneControl : MonoBehaviour {

	public PlayScene playScene { get; set;}

	private bool isActiveScene;
	public bool IsActiveScene {
		get {
			return isActiveScene;
		}
		set {
			isActiveScene = value;
			OnActiveScene();
		}
	}

	public virtual void OnActiveScene() {

	}

	/// <returns><c>true</c>, if back key was pressed, <c>false</c> otherwise.</returns>
	public virtual bool OnEscapeKey() {
		return false;
	}
}
