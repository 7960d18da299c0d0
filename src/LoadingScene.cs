/*
 * Changes scenes in two steps. LoadLevel stores the destination in static fields, fades the screen
 * out and opens this loading scene. The loading scene waits a short time, longer when a manga
 * image is shown, and then loads the stored destination. The static state carries the request
 * across the scene switch.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class LoadingScene : MonoBehaviour
{
    public static readonly string sceneName = "Loading";
    public static string prevSceneName { get; set; }
    public static string nextSceneName { get; set; }
    private static bool m_image_show = false;
    private static int pre_img_idx = 0;

    public Image img_manga;

    private float time;
    private bool loadingNextScene;
    private float loading_time;

    public static void LoadLevel(Canvas canvas, string name, bool _image_show = false)
    {
        // The last destination becomes the previous scene name.
        prevSceneName = nextSceneName;
        nextSceneName = name;
        m_image_show = _image_show;
        FadeInOutScreen.StartFadeOut(canvas, 0.2f, () =>
        {
            Application.LoadLevel(sceneName);
        });
    }

    void Awake()
    {
    }

    // Use this for initialization
    void Start() {
        loading_time = 0.3f;
        time = 0;
        loadingNextScene = false;

        if (m_image_show)
        {
            loading_time = 2.0f;

            // Integer Range excludes its maximum, so this draws 1 to 5. A repeat of the last image
            // is bumped to the next one, wrapping 5 to 1; for example, last 3 and draw 3 gives 4.
            int img_idx = UnityEngine.Random.Range(1, 6);

            if (img_idx == pre_img_idx)
            {
                img_idx += 1;

                if (img_idx == 6)
                    img_idx = 1;
            }

            // Produces paths such as "manga/003".
            string img_path = "manga/00" + img_idx;

            img_manga.sprite = Resources.Load<Sprite>(img_path);
            img_manga.gameObject.SetActive(true);
            pre_img_idx = img_idx;
        }
    }

    // Update is called once per frame
    void Update()
    {
        time += Time.deltaTime;

        if (!loadingNextScene && IsLoadingCompleted())
        {
            // Set first so that the next scene is requested only once.
            loadingNextScene = true;
            OnLoadingCompleted();
        }
    }

    bool IsLoadingCompleted()
    {
        return time > loading_time;
    }

    void OnLoadingCompleted()
    {
        Application.LoadLevel(nextSceneName);
    }
}
