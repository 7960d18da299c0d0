/*
 * Replaces a Text component's content with its translation at Start and whenever
 * Translations.FireOnUpdated calls OnChangeLanguage.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent (typeof(Text))]
public class LocalizedText : MonoBehaviour {

	Text textObject;
	public string localizedKey = string.Empty;

	// Use this for initialization
	void Start () {
		textObject = GetComponent <Text>();
		if (string.IsNullOrEmpty (localizedKey))
		{
			// With no key set, the authored text itself becomes the key, and a key with no
			// translation is shown as itself.
			localizedKey = textObject.text;
		}
		OnChangeLanguage ();
	}

	void OnDestroy () {

	}

	public void OnChangeLanguage()
	{
		if (textObject != null && !string.IsNullOrEmpty (localizedKey)) {
			textObject.text = Translations.Instance.GetTextValue(localizedKey);
		}
	}
}
