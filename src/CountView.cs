/*
 * Shows a count from 0 to maxCount as a row of icons cloned from a prototype, each sitting over
 * its own clone of the shadow prototype. Start builds every slot, and the offset between the two
 * prototypes sets the spacing. Setting Count animates only the icons whose on/off state changed,
 * using an iTween scale, while UpdateInstant snaps all icons at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class CountView : MonoBehaviour {
	public int maxCount = 5;
	public float animTime = 1;
	public Image iconProto;
	public Image shadowProto;

	Vector3 basePos;
	Vector3 deltaPos;



	int curCount;
	public int Count{
		get{ return curCount; }
		set{
			// Out-of-range values clamp, so setting 7 with maxCount 5 stores 5 and setting -2
			// stores 0.
			int newCount = Mathf.Clamp (value, 0, maxCount);
			if (curCount != newCount) {
				curCount = newCount;
				// Before Start there are no icons yet; Start shows curCount then.
				if (infoArr != null)
					UpdateView ();
			}
		}
	}

	class IconInfo{
		public Image icon;
		public Image shadow;
		public bool state;
	}

	IconInfo[] infoArr;

	void Start () {
		infoArr = new IconInfo[maxCount];

		basePos = iconProto.transform.localPosition;
		// The gap between the two prototypes becomes the step between slots: slot i sits at
		// basePos + i * deltaPos, and its shadow and icon share that position.
		deltaPos = shadowProto.transform.localPosition - basePos;
		iconProto.enabled = false;
		shadowProto.enabled = false;

		for (int i = 0; i < maxCount; i++) {
			IconInfo ii = new IconInfo();

			var position = basePos + deltaPos * i;

			ii.shadow = Instantiate (shadowProto.gameObject).GetComponent<Image> ();
			ii.shadow.enabled = true;
			ii.shadow.transform.SetParent (transform);
			ii.shadow.transform.localPosition = position;
			ii.shadow.transform.localScale = Vector3.one;

			ii.icon = Instantiate (iconProto.gameObject).GetComponent<Image> ();
			ii.icon.enabled = true;
			ii.icon.transform.SetParent (transform);
			ii.icon.transform.localPosition = position;
			// Icons start at zero scale, hidden, until UpdateInstant applies curCount.
			ii.icon.transform.localScale = Vector3.zero;

			ii.state = false;
			infoArr [i] = ii;
		}
		UpdateInstant ();

	}

	public void UpdateInstant()
	{
		for(int i = 0; i < maxCount; ++i) {
			IconInfo ii = infoArr [i];
			bool newState = i < curCount;
			ii.state = newState;
			// Stopping any running tween first keeps an unfinished animation from overwriting the
			// snapped scale.
			iTween.Stop (ii.icon.gameObject);
			ii.icon.transform.localScale = newState?  Vector3.one : Vector3.zero;
		}
	}

	void UpdateView()
	{
		for(int i = 0; i < maxCount; ++i)
		{
			IconInfo ii = infoArr[i];
			bool newState = i < curCount;
			if (ii.state != newState) {
				ii.state = newState;
				iTween.Stop (ii.icon.gameObject);
				iTween.ScaleTo (ii.icon.gameObject, iTween.Hash ("scale", newState? Vector3.one : Vector3.zero, "time", animTime, "easetype", "easeOutQuad"));
			}
		}
	}
}
