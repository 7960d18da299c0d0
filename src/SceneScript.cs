/*
 * Base behaviour for a scene's UI root. It makes sure a popup canvas exists beside the main
 * canvas, registers itself as the current scene, and on start sets up drag input, click sounds and
 * background music. Subclasses override the virtual lifecycle methods, the escape handler and the
 * empty purchase hooks, and lose this setup unless they call the base versions.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SceneScript : MonoBehaviour
{
	public Canvas mainCanvas;
	public Canvas popupCanvas;

	static SceneScript currentScene = null;
    public static SceneScript Current { get { return currentScene; } }

    protected int bgmId = -1;
    protected float bgmVolume = 1;

	protected virtual void Awake()
	{
		if(mainCanvas == null)
		{
			mainCanvas = GetComponent<Canvas>();
		}
		// The generated popup canvas is a sibling of the main canvas, copies its transform and
		// scaler settings, and renders in camera space on the Popup sorting layer, so popups scale
		// like the main UI.
		if(popupCanvas == null)
		{
				GameObject popupObj = new GameObject();
				popupObj.name = "CanvasPopup";
				popupObj.layer = mainCanvas.gameObject.layer;
				RectTransform popupRect = popupObj.AddComponent<RectTransform>();
				popupRect.SetParent(mainCanvas.transform.parent);

				popupCanvas = popupObj.AddComponent<Canvas>();
				popupCanvas.sortingLayerName = "Popup";
				popupCanvas.renderMode = RenderMode.ScreenSpaceCamera;
				popupCanvas.worldCamera = mainCanvas.worldCamera;
				popupCanvas.planeDistance = 10;

				CanvasScaler popupScaler = popupObj.AddComponent<CanvasScaler>();

				popupObj.AddComponent<UnityEngine.UI.GraphicRaycaster>();

				RectTransform mainRect = mainCanvas.GetComponent<RectTransform>();
				popupRect.localPosition = mainRect.localPosition;
				popupRect.localRotation = mainRect.localRotation;
				popupRect.localScale = mainRect.localScale;
				popupRect.sizeDelta = mainRect.sizeDelta;

				CanvasScaler mainScaler = mainCanvas.GetComponent<CanvasScaler>();
				popupScaler.uiScaleMode = mainScaler.uiScaleMode;
				popupScaler.referenceResolution = mainScaler.referenceResolution;
				popupScaler.screenMatchMode = mainScaler.screenMatchMode;
				popupScaler.matchWidthOrHeight = mainScaler.matchWidthOrHeight;
#pragma warning disable 612,618
				popupScaler.dynamicPixelsPerUnit = mainScaler.dynamicPixelsPerUnit;
				popupScaler.referencePixelsPerUnit = mainScaler.referencePixelsPerUnit;
#pragma warning restore 612,618
		}

		currentScene = this;

		// Translations load only once, by whichever scene wakes first, in the device's system
		// language.
		if(Translations.Instance.LoadCount == 0)
		{
			Translations.Instance.LoadData(Application.systemLanguage);
		}
	}

	protected virtual void OnDestroy()
	{
		// Clears the static reference only if it still points here, so a new scene that woke
		// before this one was destroyed stays current.
		if(object.ReferenceEquals(currentScene, this))
		{
			currentScene = null;
		}
	}

	protected virtual void Start()
	{
		if (EventSystem.current != null)
		{
			// The drag threshold is 1.5 percent of the screen height with a floor of 5 pixels; for
			// example, a 1920-pixel-high screen gives 28 pixels.
			EventSystem.current.pixelDragThreshold = Mathf.Max(5, (int)(Camera.main.pixelHeight * 0.015f));
		}

		if(AudioFx.Instance != null)
		{
			AudioFx.Instance.AddOnClickSound(mainCanvas);
			AudioFx.Instance.AddOnClickSound(popupCanvas);
		}

        // 씬이 로드될 때 해당 씬의 배경음악을 재생하도록 함
        AudioFx.PlayBgm(bgmId, bgmVolume);
	}

	protected virtual void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			OnEscapeKey();
		}
	}

	protected virtual void OnEscapeKey()
	{                        
		Analytics.Flurry.Instance.LogEvent("owned coin amount : " + GameData.Instance.CoinCount);

		// Finds the popup canvas by the CanvasPopup name that Awake gives a generated canvas, then
		// hides the first PopupUI under it.
		GameObject popupCanvasObj = GameObject.Find("CanvasPopup");
		PopupUI popupUI = popupCanvasObj.GetComponentInChildren<PopupUI>();

		if(popupUI)
		{			
			popupUI.gameObject.SetActive(false);
		}
	}

	void OnQuitBtn ()
	{
		Debug.Log ("OnQuitBtn");
		Application.Quit ();
	}
    #region Iap Events
    /// <summary>
    /// Empty hooks that scenes override to react to purchase events.
    /// </summary>
    public virtual void OnIapInitialized()
	{
	}

	public virtual void OnBeginPurchase(string productId)
	{
	}

	public virtual void OnProcessPurchaseOk(string productId)
	{
	}

	public virtual void OnPurchaseFailed(string productId)
	{
	}
    #endregion
}
