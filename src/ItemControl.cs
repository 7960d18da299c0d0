/*
 * Animates one pickup item and tracks its lifecycle. Every frame it spins or bobs, it scales in
 * after a delay, and it shrinks away when eaten. It then hands itself back to its ItemFactory for
 * reuse. StartAppear, then OnEatItem or StartDisappear, lead through iTween to OnDisappearEnd,
 * which needs Factory to be set.
 */
using UnityEngine;

public class ItemControl : MonoBehaviour {
	public ItemType itemType;
	public bool rotationMotion = true;

	float time;
	float appearTime = 10f;
	Vector3 baseRot;
	Transform mesh;
	Vector3 originalScale;
	bool isEaten;

	public ItemFactory Factory {
		get;
		set;
	}

	public static int CoinCountOf(ItemType itemType) {
		switch(itemType) {
		case ItemType.SilverCoin: return 1;
		case ItemType.GoldCoin: return 5;
		case ItemType.BigGoldCoin: return 10;
		default: return 0;
		}
	}

	public int CoinCount {
		get {
			return CoinCountOf (itemType);
		}
	}

	public bool IsAppeared {
		get {
			// appearTime starts at 10 seconds. StartAppear resets it to the current time plus the
			// delay, so an item at time 3 with delay 2 reports appeared after time 5.
			return time > appearTime;
		}
	}

	public bool IsEaten {
		get { return isEaten; }
	}

	void Awake () {
		time = 0;
		baseRot = transform.rotation.eulerAngles;
		mesh = transform.FindChild ("mesh");
		originalScale = transform.localScale;
	}
	
	void Update () {
		time += Time.deltaTime;
		if (rotationMotion) {
			Vector3 rot = baseRot;
			rot.y += time * 180f;
			transform.rotation = Quaternion.Euler (rot);
		} else {
			Vector3 pos = mesh.localPosition;
			// sin(time * 5π) has a 0.4 s period, so the mesh bobs between 0 and 0.2 above its rest
			// position 2.5 times per second.
			pos.y = (Mathf.Sin (time * Mathf.PI * 5f) + 1f) * 0.1f;
			mesh.localPosition = pos;
		}
	}

	public void StartAppear(float delay) {
		isEaten = false;
		appearTime = time + delay;
		transform.localScale = Vector3.zero;
		Invoke ("StartAppearImpl", delay);
	}

	void StartAppearImpl() {
		transform.localScale = originalScale;
		iTween.PunchScale(gameObject, iTween.Hash(
			"amount", -Vector3.up * 0.7f,
			"time", 1f,
			"easetype", "easeOutQuad"
		));
	}

	void OnAppearEnd () {

	}

	public void StartDisappear() {
		iTween.ScaleTo(gameObject, iTween.Hash(
			"scale", new Vector3(0f, 0.5f, 0f),
			"time", 0.30f,
			"easetype", "easeOutQuad",
			"oncompletetarget", gameObject,
			"oncomplete", "OnDisappearEnd"
		));
	}

	void OnDisappearEnd() {
		Factory.OnDisappeared (this);
	}

	public void OnEatItem () {
		isEaten = true;
		StartDisappear ();
	}
}
