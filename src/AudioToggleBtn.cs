/*
 * Binds a Toggle to the saved audio setting and shows an optional "off" child graphic while muted;
 * the click plays after the setting changes, so it is heard only when turning sound on.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioToggleBtn : MonoBehaviour {
	Graphic offImg;

	void Start () {
		var trans = transform.FindChild ("off");
		if (trans != null) {
			offImg = trans.GetComponent<Graphic> ();
		}

		Toggle t = GetComponent<Toggle> ();
		t.isOn = AudioFx.Instance.AudioEnabled;
		if (offImg != null)	offImg.enabled = !t.isOn;

		t.onValueChanged.AddListener (v => {
			AudioFx.Instance.AudioEnabled = v;
			if (offImg != null)	offImg.enabled = !v;
			if (v) AudioFx.OnButtonClick (); 
		});
	}	
}
