using UnityEngine;

/// <summary>
/// This languages are COMPATIBLE to "I2 Localization".
/// (If you have bought I2 Localization, Please add these languages to "I2 Localization")
/// https://assetstore.unity.com/packages/tools/integration/i2-localization-14884
///   PLEASE CAREFUL TO ORDERING. THIS MUST MATCH TO "I2 Localization"'s Languages.
/// </summary>
public enum Language
{
    /// <summary>
    /// Values are implicit, 0 to 4. Reordering changes the number each language is stored as.
    /// </summary>
    English,
    Korean,
    Chinese,
    Japanese,
    Spanish
}
