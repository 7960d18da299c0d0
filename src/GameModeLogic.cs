/*
 * Base for game modes, with do-nothing defaults, an object scale of 1 and a default page setup.
 * ArcadeMode overrides these and reaches the game through gameLogic.
 */
using UnityEngine;

public class GameModeLogic : MonoBehaviour {
	public IGameLogic gameLogic { get; set; }

	public virtual float GetObjectScale() {
		return 1;
	}

	public virtual void SetGameMode(GameMode gameMode) {
	}

	public virtual void BeginPlay(CharacterInfo charInfo) {
	}

	public virtual void UpdatePlay(float deltaTime) {
	}
		
	public virtual void EndPlay() {
	}
	
	public virtual PageSetup GetPageSetup(int pageNum) {
		PageSetup ps = new PageSetup();
		ps.ResetToDefault();
		
		return ps;
	}	

	public virtual void CreateItems(int nextPageNum) {
	}

	public virtual void FillItems(ItemType itemType) {
	}	
}
