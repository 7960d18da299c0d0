/*
 * Replaces an Image's sprite with the Resources asset at assetFilePath followed by the current
 * language name; for example, ui/title plus English gives ui/titleEnglish. If that asset is
 * missing, the sprite is left unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizedSprite : MonoBehaviour {

	public string assetFilePath = string.Empty;

	// Use this for initialization
	void Start () {
		OnChangeLanguage ();
	}

	void OnDestroy () {

	}

	public void OnChangeLanguage()
	{
		if (string.IsNullOrEmpty (assetFilePath))
			return;
		Image img = GetComponent <Image>();
		if (img != null) {
			Sprite sprite = LoadSprite();
			if(sprite != null)
				img.sprite = sprite;
		}
	}

	Sprite LoadSprite()
	{
		SystemLanguage lang = Translations.Instance.CurrentLanguage;

		return Resources.Load(assetFilePath + lang.ToString() , typeof(Sprite)) as Sprite;
	}
		

}
