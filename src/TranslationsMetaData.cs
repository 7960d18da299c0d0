/*
 * Serializable translation metadata. Each field's serialized name comes from its DataName
 * attribute, including the spaced name "module version".
 */
using UnityEngine;
using JsonIO;
using System;

[DataSerializable]
public struct TranslationsMetaData {
    [DataName("version")]
    public int version;

    [DataName("module version")]
    public int moduleVersion;
    
    [DataName("updated")]
    public DateTime updatedAt;
    
    [DataName("language")]
    public string language;
}
