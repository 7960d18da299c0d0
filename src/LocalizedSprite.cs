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

		Sprite img;
		string obj_str = lang.ToString();
		img =	Resources.Load(assetFilePath + obj_str , typeof(Sprite)) as Sprite;
		return img;
	}
		

}
