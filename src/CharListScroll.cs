/*
 * Shows the character roster as a horizontal strip, scrolled by a fractional position measured in
 * character slots. Each UpdateView rebuilds the views covering the visible slot range, reusing
 * pooled views by id. It then picks the view nearest x = 0 as the center, moves it to the front
 * player's pose and raises onCenterPlayerChanged when the center changes. The front and back
 * players serve only as templates for pose and for cloning.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CharListScroll : MonoBehaviour {

	public PlayerView frontPlayer;
	public PlayerView backPlayer;
	public Material charMaterial;
	public Material shadowMaterial;
	public Color unownedCharColor;

	float scrollPos = 0;
	/// <summary>
	/// Id of the character held in players[0]; players[i] shows id firstPlayerIndex + i.
	/// </summary>
	int firstPlayerIndex;
	int centerPlayerIndex;

	Vector3 originPos;

	public event Action onCenterPlayerChanged = delegate() {};

	struct PlayerViewInfo {
		public int id;
		public PlayerView view;
		public bool visible;
	}

	List<PlayerView> players = new List<PlayerView>();

	/// <summary>
	/// Pool of detached views, each tagged with the id it last showed, so a view can return to that
	/// same id without reloading.
	/// </summary>
	List<PlayerViewInfo> freePlayers = new List<PlayerViewInfo>();

	float charSpacing = 1.0f;

	public int CenterPlayer {
		get { return centerPlayerIndex; }
		set {
			if (centerPlayerIndex != value) {
				centerPlayerIndex = value;
				scrollPos = centerPlayerIndex;

				UpdateView();
			}

		}
	}

	int MaxPlayerId {
		get { return GameResources.Instance.NumCharacters - 1; }
	}

	void Awake() {
		originPos = backPlayer.transform.localPosition;
		originPos.x = 0;

		backPlayer.gameObject.SetActive(false);
		frontPlayer.gameObject.SetActive(false);

	}

	void Start () {
		UpdateView();
	}

	/// <summary>
	/// With firstPlayerIndex 3, scrollPos 4 and spacing 1, index 1 (id 4) lands exactly at
	/// originPos, which is the center.
	/// </summary>
	Vector3 GetPlayerPosAt(int pindex) {
		return originPos + Vector3.right * ((pindex + firstPlayerIndex - scrollPos) * charSpacing);
	}

	public void UpdateView() {
		UpdateList();
		int prevCenterPlayerIndex = centerPlayerIndex;
		float minDelta = float.MaxValue;
		for (int i = 0; i < players.Count; ++i) {
			Vector3 playerPos = GetPlayerPosAt(i);
			if (Mathf.Abs(playerPos.x) < minDelta) {
				minDelta = Mathf.Abs(playerPos.x);
				centerPlayerIndex = firstPlayerIndex + i;
			}
		}

		// Guards the empty-list case, where the center keeps its previous value.
		if (centerPlayerIndex >= firstPlayerIndex && centerPlayerIndex < firstPlayerIndex + players.Count) {
			players[centerPlayerIndex - firstPlayerIndex].MoveTo(frontPlayer.transform.localPosition, frontPlayer.transform.localScale);
		}

		for (int i = 0; i < players.Count; ++i) {
			Vector3 playerPos = GetPlayerPosAt(i);
			PlayerView pv = players[i];
			if (i != centerPlayerIndex - firstPlayerIndex)
				pv.MoveTo(playerPos, Vector3.one);
		}

		if (prevCenterPlayerIndex != centerPlayerIndex) {
			onCenterPlayerChanged();
		}
	}

	PlayerViewInfo CreatePlayerWithIdFromFreeQueue(int id) {
		for (int i = 0; i < freePlayers.Count; ++i) {
			PlayerViewInfo pl = freePlayers[i];
			if (pl.id == id) {
				freePlayers.RemoveAt(i);
				pl.view.gameObject.SetActive(true);
				return pl;
			}
		}
		return default(PlayerViewInfo);
	}

	PlayerViewInfo CreatePlayerWithId(int id) {
		if (id < 0 || id > MaxPlayerId)
			return default(PlayerViewInfo);

		Texture texture = GameResources.Instance.GetTextureByCharacterIndex(id);
		if (texture == null) {
			return default(PlayerViewInfo);
		}

		PlayerView newPlayer;
		if (freePlayers.Count > 0) {
			newPlayer = freePlayers[freePlayers.Count - 1].view;
			freePlayers.RemoveAt(freePlayers.Count - 1);
		} else {
			newPlayer = Instantiate(backPlayer.gameObject).GetComponent<PlayerView>();
			newPlayer.transform.SetParent(transform);
		}

		newPlayer.name = "CharView" + id;
		newPlayer.transform.localRotation = Quaternion.identity;
		newPlayer.transform.localScale = Vector3.one;
		newPlayer.characterLink.localPosition = Vector3.zero;
		newPlayer.gameObject.SetActive(true);
		newPlayer.LoadResource(id);
		newPlayer.motionSpeed = 20;
		return new PlayerViewInfo() { id = id, view = newPlayer, visible = false };
	}

	void RemovePlayerViewAt(int index) {
		var info = new PlayerViewInfo();
		info.id = firstPlayerIndex + index;
		info.view = players[index];
		info.visible = true;
		freePlayers.Add(info);

		players.RemoveAt(index);
	}

	void UpdateList() {
		float halfScreenWidth = Camera.main.orthographicSize * Camera.main.aspect + 0.5f;
		// Slots are clamped to valid ids, so the range narrows near either end; for example,
		// scrollPos 0 with a half width of 3.5 gives ids 0 to 3.
		int idxStart = Mathf.Clamp(Mathf.FloorToInt(scrollPos - halfScreenWidth / charSpacing), 0, MaxPlayerId);
		int idxEnd = Mathf.Clamp(Mathf.FloorToInt(scrollPos + halfScreenWidth / charSpacing), 0, MaxPlayerId);

		// Every current view goes to the pool first, marked visible, so the loop below can take
		// back the views still in range by their id.
		while (players.Count > 0) {
			RemovePlayerViewAt(players.Count - 1);
		}

		firstPlayerIndex = idxStart;

		for (int pIndex = idxStart; pIndex <= idxEnd; pIndex++) {
			var info = CreatePlayerWithIdFromFreeQueue(pIndex);
			players.Add(info.view);
		}

		for (int pIndex = idxStart; pIndex <= idxEnd; pIndex++) {
			int i = pIndex - idxStart;
			// A null entry means no pooled view had this id, so a view is taken from the pool or
			// cloned, then placed at once without animation.
			if (players[i] == null) {
				var info = CreatePlayerWithId(pIndex);
				players[i] = info.view;
				info.view.MoveToInstant(GetPlayerPosAt(i));
			}

			UpdatePlayerView(pIndex);
		}

		// Views left in the pool after the rebuild are hidden, each only once, by clearing the
		// visible flag on the copied struct and writing the copy back.
		for (int i = 0; i < freePlayers.Count; i++) {
			var info = freePlayers[i];
			if (info.visible) {
				info.view.gameObject.SetActive(false);
				info.visible = false;
				freePlayers[i] = info;
			}
		}
	}

	public void OnDrag(float delta) {
		// A drag across the full screen width moves the strip by as many slots as fit across the
		// camera's world width.
		scrollPos -= delta * (Camera.main.orthographicSize * 2 * Camera.main.aspect);
		scrollPos = Mathf.Clamp(scrollPos, 0, MaxPlayerId * charSpacing);
		UpdateView();
	}

	void UpdatePlayerView(int id) {
		int index = id - firstPlayerIndex;
		if (index >= 0 && index < players.Count) {
			PlayerView pv = players[index];
			bool owns = GameData.Instance.HasCharacter(id);
			Material mat = owns?(charMaterial):(shadowMaterial);
			pv.SetColor(owns?(Color.white):(unownedCharColor), mat.shader);
		}
	}
}
