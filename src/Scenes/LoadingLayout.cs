using UnityEngine;

/// <summary>
/// The loading scene: a canvas with the manga image, shown only when the loading asks for it.
/// </summary>
public static class LoadingLayout {
	public static void Build() {
		var canvas = Layout.Canvas("Canvas", Layout.Camera("Main Camera"));
		var scene = canvas.gameObject.AddComponent<LoadingScene>();
		scene.img_manga = Layout.Image("MangaImage", canvas.transform, 720, 1280);
		scene.img_manga.gameObject.SetActive(false);
	}
}
