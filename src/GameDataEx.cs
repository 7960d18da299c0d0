/*
 * Wraps one PlayerPrefs key each for a string and an int, reading the stored value on first access
 * and writing through only when a new value differs. The int wrapper keeps its value in a
 * SecureInt obtained from SecureIntMgr.
 */
using UnityEngine;

class PlayerPrefString
{
    string keyName;
    string val = string.Empty;
    bool loaded = false;

    public PlayerPrefString(string keyName)
    {
        this.keyName = keyName;
    }

    public string Value
    {
        get
        {
            if (! loaded)
            {
                // The flag is set before reading, so the read happens once per wrapper; an absent
                // key yields an empty string.
                loaded = true;
                val = PlayerPrefs.GetString (keyName, string.Empty);
            }
            return val;
        }
        set
        {
            // Compares against the stored value, read first if it has not been yet.
            if (Value != value)
            {
                val = value;
                PlayerPrefs.SetString (keyName, val);
            }
        }
    }
}

class PlayerPrefInt
{
    string keyName;
    /// <summary>
    /// Created when the wrapper is constructed, so SecureIntMgr.Instance must be reachable whenever
    /// a PlayerPrefInt is built, including in field initializers such as GameData's.
    /// </summary>
    SecureInt val = SecureIntMgr.Instance.CreateSecureInt(0);
    bool loaded;
    int defaultValue;

    public PlayerPrefInt(string keyName, int defaultValue = 0)
    {
        this.keyName = keyName;
        this.defaultValue = defaultValue;
    }

    public int Value
    {
        get
        {
            if (! loaded)
            {
                loaded = true;
                // defaultValue applies only when the key is absent.
                val.Value = PlayerPrefs.GetInt (keyName, defaultValue);
            }
            return val.Value;
        }
        set
        {
            // Reading Value first loads the stored number, so assigning the value already stored
            // writes nothing.
            if (Value != value)
            {
                val.Value = value;
                PlayerPrefs.SetInt (keyName, val.Value);
            }
        }
    }
}
