/*
 * Lazily created singleton that loads the GameResourcesData asset from Resources and exposes its
 * fonts, dialogs, character textures and page colors. On creation it also builds a CharacterInfo
 * for every character texture, giving each index a grade, a gacha weight and one perk from a fixed
 * switch. The character count is the texture count, so the order of the texture list defines the
 * character indexes used elsewhere, such as in GameData's ownership string. The static reference
 * is cleared when this object is destroyed, so the next Instance access builds a fresh one.
 */
using UnityEngine;
using System;
using Spine.Unity;

public class GameResources : MonoBehaviour
{
    #region Singleton
    static GameResources instance;

    public static GameResources Instance
    {
        get
        {
            // The first access creates and initializes the object.
            return instance ?? CreateInstance();
        }
    }

    static GameResources CreateInstance()
    {
        GameObject go = new GameObject ();
        go.name = "GameResources";
        instance = go.AddComponent<GameResources> ();
        instance.Init ();
        // DontDestroyOnLoad keeps the object across scene loads.
        DontDestroyOnLoad (go);
        return instance;
    }
    #endregion

    #region Data
    GameResourcesData data;
    #endregion

    CharacterInfo[] charInfos; 

    void Init()
    {
        // Resources.Load returns null when no asset of that type exists at that path, and every
        // accessor below dereferences data.
        data = Resources.Load<GameResourcesData> ("GameResourcesData");
        LoadCharInfos ();
    }

    void Awake()
    {
    }

    void OnDestroy()
    {
        // Only the registered instance clears the static field, so destroying some other copy
        // leaves the live one in place.
        if (object.ReferenceEquals (instance, this))
        {
            instance = null;
        }
    }

    public int NumCharacters
    {
        // GameData.GetNumCharactersOwn uses this as the range of indexes to count.
        get{ return data.characterTextures.Count; }
    }

    public int NumCoinKinds
    {
        // Read from IapManager, not from this asset.
        get { return IapManager.Instance.GetCoinDatas.Length; }
    }

    /// <summary>
    /// Clamps instead of failing: with 30 textures, -3 gives texture 0 and 42 gives texture 29.
    /// Only an empty list returns null.
    /// </summary>
    public Texture GetTextureByCharacterIndex(int index)
    {
        if (data.characterTextures.Count == 0)
            return null;

        if (index < 0)
            return data.characterTextures [0];
        if (index < data.characterTextures.Count)
            return data.characterTextures [index];
        return data.characterTextures [data.characterTextures.Count-1];
    }

    /// <summary>
    /// Always returns false without touching the skeleton.
    /// </summary>
    public bool LoadCharacter(SkeletonAnimation sa, int resId)
    {
        return false;
    }

    /// <summary>
    /// Colors are consumed in pairs, so an odd trailing color is ignored; the six default colors
    /// give 3 materials.
    /// </summary>
    public int GetNumPageMaterials()
    {
        return data.pageColors.Length / 2;
    }

    /// <summary>
    /// index must be below GetNumPageMaterials(): index 2 uses colors 4 and 5, and a larger index
    /// throws from the array access.
    /// </summary>
    public PageMaterial GetPageMaterial(int index)
    {
        return new PageMaterial
        {
            color1 = data.pageColors[index*2],
            color2 = data.pageColors[index*2+1],
        };
    }

    /// <summary>
    /// Builds one info per texture in index order. Fields the switch leaves alone keep the values
    /// set before it or CharacterInfo's defaults.
    /// </summary>
    void LoadCharInfos()
    {
        charInfos = new CharacterInfo[data.characterTextures.Count]; 
        for (int i = 0; i < charInfos.Length; i++)
        {
            var c = new CharacterInfo ();
            c.index = i;
            c.grade = 1;
            // The description is 1-based: index 0 gets "DESC 1".
            c.desc = "DESC " + (i + 1);
            c.texture = data.characterTextures [i];

            // Indexes 0–9 are grade 1 with gachaProb 1, 10–19 are grade 2 with 0.5, and 20–29 are
            // grade 3 with 0.25, so the weight halves with each grade. An index above 29 matches
            // no case and keeps grade 1.
            switch (i)
            {
                case 0:
                    c.grade = 1;
                    c.gachaProb = 1;
                    // This perk kind sets itemEffectOnStart; indexes 0, 6 and 21 all use the
                    // shield item.
                    c.itemEffectOnStart = ItemType.ShieldItem;
                    break;
                case 1:
                    c.grade = 1;
                    c.gachaProb = 1;
                    // Indexes 1 and 3 set the per-item bonus type to None and give no percentage.
                    c.bonusPerItem.itemType = ItemType.None;	// None;
                    break;
                case 2:
                    c.grade = 1;
                    c.gachaProb = 1;
                    // bonusItemTimePercent perks appear at indexes 2, 5, 12, 14, 18 and 25, with
                    // 5, 7, 10, 12, 15 and 20 respectively.
                    c.bonusItemTimePercent = 5;	// 5%
                    break;
                case 3:
                    c.grade = 1;
                    c.gachaProb = 1;
                    c.bonusPerItem.itemType = ItemType.None;
                    break;
                case 4:
                    c.grade = 1;
                    c.gachaProb = 1;
                    // Per-item bonuses keyed to GameOver carry either scorePercent (indexes 4, 7,
                    // 13, 15, 16, 23, 26) or coinPercent (indexes 8, 9, 17, 20, 24, 27, 28).
                    c.bonusPerItem.itemType = ItemType.GameOver;
                    c.bonusPerItem.scorePercent = 5; // 5% extrapoints at endgame;
                    break;
                case 5:
                    c.grade = 1;
                    c.gachaProb = 1;
                    c.bonusItemTimePercent = 7;
                    break;
                case 6:
                    c.grade = 1;
                    c.gachaProb = 1;
                    c.itemEffectOnStart = ItemType.ShieldItem;
                    break;
                case 7:
                    c.grade = 1;
                    c.gachaProb = 1;
                    c.bonusPerItem.itemType = ItemType.GameOver;
                    c.bonusPerItem.scorePercent = 7;
                    break;
                case 8:
                    c.grade = 1;
                    c.gachaProb = 1;
                    c.bonusPerItem.itemType = ItemType.GameOver;
                    c.bonusPerItem.coinPercent = 5;
                    break;
                case 9:
                    c.grade = 1;
                    c.gachaProb = 1;
                    c.bonusPerItem.itemType = ItemType.GameOver;
                    c.bonusPerItem.coinPercent = 7;
                    break;
                case 10:
                    c.grade = 2;
                    c.gachaProb = 0.5f;
                    // itemGen perks name an item, a count and two timing values. Indexes 10 and 11
                    // use count 1, while 19, 22 and 29 share GoldCoin with count -1, period 5 and
                    // variation 7.
                    c.itemGen.itemType = ItemType.BigGoldCoin;
                    c.itemGen.itemCount = 1;
                    c.itemGen.timePeriod = 3;
                    c.itemGen.timePeriodVar = 7;
                    break;
                case 11:
                    c.grade = 2;
                    c.gachaProb = 0.5f;
                    c.itemGen.itemType = ItemType.SilverCoin;
                    c.itemGen.itemCount = 1;
                    c.itemGen.timePeriod = 3;
                    c.itemGen.timePeriodVar = 8;
                    break;
                case 12:
                    c.grade = 2;
                    c.gachaProb = 0.5f;
                    c.bonusItemTimePercent = 10;
                    break;
                case 13:
                    c.grade = 2;
                    c.gachaProb = 0.5f;
                    c.bonusPerItem.itemType = ItemType.GameOver;
                    c.bonusPerItem.scorePercent = 10;
                    break;
                case 14:
                    c.grade = 2;
                    c.gachaProb = 0.5f;
                    c.bonusItemTimePercent = 12;
                    break;
                case 15:
                    c.grade = 2;
                    c.gachaProb = 0.5f;
                    c.bonusPerItem.itemType = ItemType.GameOver;
                    c.bonusPerItem.scorePercent = 12;
                    break;
                case 16:
                    c.grade = 2;
                    c.gachaProb = 0.5f;
                    c.bonusPerItem.itemType = ItemType.GameOver;
                    c.bonusPerItem.scorePercent = 15;
                    break;
                case 17:
                    c.grade = 2;
                    c.gachaProb = 0.5f;
                    c.bonusPerItem.itemType = ItemType.GameOver;
                    c.bonusPerItem.coinPercent = 10;
                    break;
                case 18:
                    c.grade = 2;
                    c.gachaProb = 0.5f;
                    c.bonusItemTimePercent = 15;
                    break;
                case 19:
                    c.grade = 2;
                    c.gachaProb = 0.5f;
                    c.itemGen.itemType = ItemType.GoldCoin;
                    c.itemGen.itemCount = -1;
                    c.itemGen.timePeriod = 5;
                    c.itemGen.timePeriodVar = 7;
                    break;
                case 20:
                    c.grade = 3;
                    c.gachaProb = 0.25f;
                    c.bonusPerItem.itemType = ItemType.GameOver;
                    c.bonusPerItem.coinPercent = 15;
                    break;
                case 21:
                    c.grade = 3;
                    c.gachaProb = 0.25f;
                    c.itemEffectOnStart = ItemType.ShieldItem;
                    break;
                case 22:
                    c.grade = 3;
                    c.gachaProb = 0.25f;
                    c.itemGen.itemType = ItemType.GoldCoin;
                    c.itemGen.itemCount = -1;
                    c.itemGen.timePeriod = 5;
                    c.itemGen.timePeriodVar = 7;
                    break;
                case 23:
                    c.grade = 3;
                    c.gachaProb = 0.25f;
                    c.bonusPerItem.itemType = ItemType.GameOver;
                    c.bonusPerItem.scorePercent = 20;
                    break;
                case 24:
                    c.grade = 3;
                    c.gachaProb = 0.25f;
                    c.bonusPerItem.itemType = ItemType.GameOver;
                    c.bonusPerItem.coinPercent = 17;
                    break;
                case 25:
                    c.grade = 3;
                    c.gachaProb = 0.25f;
                    c.bonusItemTimePercent = 20;
                    break;
                case 26:
                    c.grade = 3;
                    c.gachaProb = 0.25f;
                    c.bonusPerItem.itemType = ItemType.GameOver;
                    c.bonusPerItem.scorePercent = 25;
                    break;
                case 27:
                    c.grade = 3;
                    c.gachaProb = 0.25f;
                    c.bonusPerItem.itemType = ItemType.GameOver;
                    c.bonusPerItem.coinPercent = 20;
                    break;
                case 28:
                    c.grade = 3;
                    c.gachaProb = 0.25f;
                    c.bonusPerItem.itemType = ItemType.GameOver;
                    c.bonusPerItem.coinPercent = 25;
                    break;
                case 29:
                    c.grade = 3;
                    c.gachaProb = 0.25f;
                    c.itemGen.itemType = ItemType.GoldCoin;
                    c.itemGen.itemCount = -1;
                    c.itemGen.timePeriod = 5;
                    c.itemGen.timePeriodVar = 7;
                    break;
            }

            // Stored in an array the same length as the texture list.
            charInfos [i] = c;
        }
    }

    public CharacterInfo GetCharacterInfo(int charindex)
    {
        // Out-of-range indexes return CharacterInfo.None instead of throwing.
        if (charindex >= 0 && charindex < charInfos.Length)
            return charInfos [charindex];

        return CharacterInfo.None;
    }

    /// <summary>
    /// The font and dialog accessors pass straight through to the loaded asset.
    /// </summary>
    public Font defaultFont
    {
        get { return data.defaultFont; }
    }

    public Font numberFont
    {
        get { return data.numberFont; }
    }

    public PopupMessage guidePopup
    {
        get { return data.guidePopup; }
    }

    public GameCenterDlg gameCenterDlg
    {
        get { return data.gameCenterDlg; }
    }
}
