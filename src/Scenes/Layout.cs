/*
 * Each helper makes one named GameObject, parents it without moving it, adds the needed components
 * and returns the one the caller wires. The larger helpers build on the smaller ones: Add uses
 * Rect, Image uses Add and Sprite, Button uses Image and Text, PlayerView uses Object and Mesh,
 * and Scene uses Camera and Canvas.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Helpers shared by the scene and prefab layouts. They build plain objects with the components
/// the scripts bind; the art is blank placeholders.
/// </summary>
public static class Layout {
	public static GameObject Object(string name, Transform parent = null) {
		var go = new GameObject(name);
		if (parent != null) {
			// Passing false keeps the new object's local values, so it starts at the parent's
			// origin with no rotation.
			go.transform.SetParent(parent, false);
		}
		return go;
	}

	public static RectTransform Rect(string name, Transform parent, float x = 0, float y = 0, float w = 100, float h = 100) {
		var go = new GameObject(name, typeof(RectTransform));
		var tr = go.GetComponent<RectTransform>();
		if (parent != null) {
			// The rect is parented first, so the position and size set next are in the parent's
			// space.
			tr.SetParent(parent, false);
		}
		tr.localPosition = new Vector3(x, y, 0);
		tr.sizeDelta = new Vector2(w, h);
		return tr;
	}

	public static T Add<T>(string name, Transform parent, float x = 0, float y = 0, float w = 100, float h = 100) where T : Component {
		return Rect(name, parent, x, y, w, h).gameObject.AddComponent<T>();
	}

	/// <summary>
	/// A text; with a key it gets a LocalizedText that shows the key's translation.
	/// </summary>
	public static Text Text(string name, Transform parent, string text = "", string key = null) {
		var t = Add<Text>(name, parent);
		// With a key, the initial text is the key itself and the text argument is ignored.
		t.text = key ?? text;
		if (key != null) {
			t.gameObject.AddComponent<LocalizedText>();
		}
		return t;
	}

	public static Image Image(string name, Transform parent, float w = 100, float h = 100) {
		var img = Add<Image>(name, parent, 0, 0, w, h);
		// The sprite takes the object's name, so every image gets its own new 1x1 texture.
		img.sprite = Sprite(name);
		return img;
	}

	public static Button Button(string name, Transform parent, UnityAction onClick = null, string key = null) {
		// The button is a 100x100 image. Its optional label is a child text named Text.
		var img = Image(name, parent);
		var btn = img.gameObject.AddComponent<Button>();
		if (onClick != null) {
			btn.onClick.AddListener(onClick);
		}
		if (key != null) {
			Text("Text", btn.transform, "", key);
		}
		return btn;
	}

	public static T Button<T>(string name, Transform parent, UnityAction onClick = null, string key = null) where T : Component {
		// T goes on the same object as the Button, and T is returned instead of the Button.
		return Button(name, parent, onClick, key).gameObject.AddComponent<T>();
	}

	public static Toggle Toggle(string name, Transform parent, bool on = true) {
		var toggle = Image(name, parent).gameObject.AddComponent<Toggle>();
		// The check mark is a child image. isOn is set after the graphic, so the toggle starts in
		// the requested state.
		toggle.graphic = Image("Checkmark", toggle.transform);
		toggle.isOn = on;
		return toggle;
	}

	public static Texture2D Texture(string name) {
		return new Texture2D(1, 1) { name = name };
	}

	public static Sprite Sprite(string name) {
		// The sprite rect covers the whole 1x1 texture, with the pivot at its centre.
		var sprite = UnityEngine.Sprite.Create(Texture(name), new UnityEngine.Rect(0, 0, 1, 1), Vector2.one * 0.5f);
		sprite.name = name;
		return sprite;
	}

	public static AudioClip Clip(string name) {
		return new AudioClip { name = name };
	}

	public static Material Material(string name) {
		return new Material(Shader.Find("Standard")) { name = name };
	}

	public static MeshRenderer Mesh(string name, Transform parent) {
		var go = Object(name, parent);
		go.AddComponent<MeshFilter>();
		var renderer = go.AddComponent<MeshRenderer>();
		// Each call makes its own material named after the object, so editing one renderer's
		// material touches no other.
		renderer.sharedMaterial = Material(name);
		return renderer;
	}

	public static PlayerView PlayerView(string name, Transform parent) {
		var view = Object(name, parent).AddComponent<PlayerView>();
		view.characterLink = Object("Character", view.transform).transform;
		view.characterRenderer = Mesh("CharacterMesh", view.characterLink);
		// The shadow hangs from the view, not from characterLink, so moving or scaling the
		// character link leaves the shadow where it is.
		view.shadow = Mesh("Shadow", view.transform).gameObject.AddComponent<ShadowControl>();
		view.shadow.shadowRenderer = view.shadow.GetComponent<Renderer>();
		return view;
	}

	/// <summary>
	/// A screen-sized canvas seen by the camera.
	/// </summary>
	public static Canvas Canvas(string name, Camera camera, Transform parent = null) {
		// The canvas is sized to the screen in pixels as it is at build time.
		var tr = Rect(name, parent, 0, 0, Screen.width, Screen.height);
		var canvas = tr.gameObject.AddComponent<Canvas>();
		canvas.renderMode = RenderMode.ScreenSpaceCamera;
		canvas.worldCamera = camera;
		var scaler = tr.gameObject.AddComponent<CanvasScaler>();
		scaler.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
		// The reference resolution equals the screen at build time, so the scaler starts at a
		// scale of 1.
		scaler.referenceResolution = new Vector2(Screen.width, Screen.height);
		tr.gameObject.AddComponent<GraphicRaycaster>();
		return canvas;
	}

	public static Camera Camera(string name, string tag = "MainCamera") {
		var go = Object(name);
		go.tag = tag;
		var cam = go.AddComponent<Camera>();
		cam.orthographic = true;
		// Half the screen height makes one world unit one pixel: a screen 1280 high gives a size
		// of 640.
		cam.orthographicSize = Screen.height / 2f;
		return cam;
	}

	/// <summary>
	/// The objects every scene has: the main camera, the event system, the main canvas holding
	/// the scene script, and the popup canvas named CanvasPopup.
	/// </summary>
	public static T Scene<T>(string name) where T : SceneScript {
		var cam = Camera("Main Camera");
		Object("EventSystem").AddComponent<EventSystem>();
		var main = Canvas("Canvas", cam);
		// Both canvases render through the one camera made above.
		var popup = Canvas("CanvasPopup", cam);
		var scene = main.gameObject.AddComponent<T>();
		// Setting a component's name renames its GameObject, so the main canvas takes the scene's
		// name.
		scene.name = name;
		scene.mainCanvas = main;
		scene.popupCanvas = popup;
		return scene;
	}
}
