/*
 * Component whose serialized fields, set in the inspector on the asset that GameResources loads,
 * supply fonts, dialogs, character textures and page colors.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameResourcesData : MonoBehaviour
{
    public string androidRateUrl;
    public Font defaultFont;
    public Font numberFont;
    public List<Texture> characterTextures = new List<Texture> ();
    public PopupMessage guidePopup;
    public GameCenterDlg gameCenterDlg;
    /// <summary>
    /// Read in pairs by GameResources.GetPageMaterial, so entries 0–1, 2–3 and 4–5 each form one
    /// page material; serialized values on the asset override these defaults.
    /// </summary>
    public Color[] pageColors = new Color[]{
        new Color(0.99f,0.98f,0.91f,1.0f),
        new Color(0.53f, 0.62f, 0.55f, 1.0f),
        new Color(0.784f, 0.866f, 0.372f, 1.0f),
        new Color(0.682f, 0.569f, 0.882f, 1.0f),
        new Color(0.96f, 0.69f, 0.41f, 1.0f),
        new Color(0.3f, 0.63f, 0.92f, 1.0f)
    };
}
