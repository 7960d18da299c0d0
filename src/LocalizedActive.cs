/*
 * Deactivates its GameObject in Awake unless the device's system language equals lang.
 */
using UnityEngine;

public class LocalizedActive : MonoBehaviour {
	public SystemLanguage lang;

	void Awake()
	{
		if (Application.systemLanguage != lang)
			gameObject.SetActive (false);
	}
}
