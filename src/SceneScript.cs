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
		if(popupCanvas == null)
		{
				GameObject g = new GameObject();
				g.name = "CanvasPopup";
				g.layer = mainCanvas.gameObject.layer;
				RectTransform t = g.AddComponent<RectTransform>();
				t.SetParent(mainCanvas.transform.parent);

				popupCanvas = g.AddComponent<Canvas>();
				popupCanvas.sortingLayerName = "Popup";
				popupCanvas.renderMode = RenderMode.ScreenSpaceCamera;
				popupCanvas.worldCamera = mainCanvas.worldCamera;
				popupCanvas.planeDistance = 10;

				CanvasScaler cs = g.AddComponent<CanvasScaler>();

				g.AddComponent<UnityEngine.UI.GraphicRaycaster>();

				RectTransform t2 = mainCanvas.GetComponent<RectTransform>();
				t.localPosition = t2.localPosition;
				t.localRotation = t2.localRotation;
				t.localScale = t2.localScale;
				t.sizeDelta = t2.sizeDelta;

				CanvasScaler cs2 = mainCanvas.GetComponent<CanvasScaler>();
				cs.uiScaleMode = cs2.uiScaleMode;
				cs.referenceResolution = cs2.referenceResolution;
				cs.screenMatchMode = cs2.screenMatchMode;
				cs.matchWidthOrHeight = cs2.matchWidthOrHeight;
#pragma warning disable 612,618
				cs.dynamicPixelsPerUnit = cs2.dynamicPixelsPerUnit;
				cs.referencePixelsPerUnit = cs2.referencePixelsPerUnit;
#pragma warning restore 612,618
		}

		currentScene = this;

		if(Translations.Instance.LoadCount == 0)
		{
			Translations.Instance.LoadData(Application.systemLanguage);
		}
	}

	protected virtual void OnDestroy()
	{
		if(object.ReferenceEquals(currentScene, this))
		{
			currentScene = null;
		}
	}

	protected virtual void Start()
	{
		if (EventSystem.current != null)
		{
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
