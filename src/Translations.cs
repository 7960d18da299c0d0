/*
 * Holds a key-to-text table for one language and notifies the scene when it changes. Translations
 * is a singleton that is created on first use and survives scene loads. It loads either from a
 * bundled Resources text asset or through TranslationsLoader, which tries a cached file before
 * downloading and caches what it downloads. TranslationsData parses the JSON and stores lowercased
 * keys. When a load succeeds, FireOnUpdated refreshes each active LocalizedText and raises
 * onUpdated.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Security.Cryptography;

using UnityEngine;
using SimpleJSON;

public class Translations : MonoBehaviour
{
    /// <summary>
    /// Starts with an empty handler so it can be raised without a null check.
    /// </summary>
    public event Action onUpdated = () => { };


    TranslationsData data = new TranslationsData();


    static Translations instance = null;
    public static Translations Instance {
        get {
            if (instance != null)
                return instance;
            else
                return CreateInstance();
        }
    }
    static Translations CreateInstance() {
        // Outside play mode nothing is created and null is returned.
        if(Application.isPlaying) // playing mode
        {
            GameObject mgr = new GameObject ();
            mgr.name = "Translations";
            instance = mgr.AddComponent <Translations>();
            instance.Init();
            DontDestroyOnLoad(mgr);
        }
        return instance;
    }

    void Init()
    {
       
    }

    SystemLanguage currentLang;

    // public methods

    public bool isLoading {
        get { return data.isLoading; }
    }

    public string loadingError {
        get {
            return string.IsNullOrEmpty (data.loadingError) ? string.Empty : data.loadingError;
        }
    }

    public TranslationsMetaData metaData {
        get { return data.metaData; }
    }


    public int NumEntries {
        get { return data.data.Count; }
    }

    public int LoadCount {
        get { return data.loadCount; }
    }

    public SystemLanguage CurrentLanguage {
        get {
            return currentLang;
        }
    }

    /// <summary>
    /// Loads translations/ plus the language name, e.g. translations/English. A missing asset
    /// changes CurrentLanguage but keeps the old table, and this path does not fire onUpdated.
    /// </summary>
    public void LoadData(SystemLanguage lang)
    {
        currentLang = lang;
        string path = string.Format("translations/{0}", currentLang);
        TextAsset asset = Resources.Load<TextAsset> (path);
        if (asset == null)
            return;
        data.LoadFromString (asset.text);
    }

    public void LoadData(SystemLanguage lang, string url, bool fromInternet)
    {
        currentLang = lang;
        TranslationsLoader tl = new TranslationsLoader (data, url, currentLang);
        tl.StartLoading (this, fromInternet, FireOnUpdated);
    }

    public string GetTextValue(string key)
    {
        string val;
		// The key is lowercased to match AddData; a missing or empty entry returns the key itself.
		data.data.TryGetValue (key.ToLower(), out val);
		if(string.IsNullOrEmpty(val))
			return key;
        return val;
    }

    public string GetTextValue(string key, string defVal)
    {
        string val;
        data.data.TryGetValue (key.ToLower(), out val);
        if (string.IsNullOrEmpty (val))
            return defVal;
        return val;
    }

    public void FireOnUpdated()
    {
        // FindObjectsOfType returns only active objects, so inactive LocalizedText components are
        // not refreshed here.
        LocalizedText[] textObjects = GameObject.FindObjectsOfType<LocalizedText>();
        for (int i = 0; i < textObjects.Length; ++i)
            textObjects [i].OnChangeLanguage ();
        onUpdated();
    }
}


public class TranslationsData
{
    public int loadCount = 0;
    public bool isLoading = false;

    public string loadingError = null;

    public Dictionary<string, string> data = new Dictionary<string, string>();

    public TranslationsMetaData metaData = new TranslationsMetaData();

    void AddData(string key, string v)
    {
        data [key.Trim().ToLower()] = v;
    }

    public bool LoadFromString(string txt)
    {
        if (string.IsNullOrEmpty (txt))
            return false;

        // Parsing happens before data.Clear, so a parse failure keeps the previous table. An empty
        // string returns false without setting loadingError.
        JSONNode dataNode = JSON.Parse(txt);
        if (dataNode == null) {
            Debug.LogError(txt);
            this.loadingError = "Parsing error!!";
            return false;
        }
        data.Clear ();
        metaData = (TranslationsMetaData)JsonIO.JsonReader.LoadObject(dataNode, null, typeof(TranslationsMetaData));

        JSONNode translations = dataNode["translations"];

        // Each row is read by position as key, second column and third column. The third column is
        // stored, falling back to the second when it is empty, and rows where both are empty are
        // skipped.
        for (int i = 0; i < translations.Count; ++ i) {
            JSONNode node = translations[i];

            string key = node[0].Value;
            string dataKr = node[1].Value;
            string dataEn = node[2].Value;

            if (string.IsNullOrEmpty (dataEn))
                dataEn = dataKr;
            if (!string.IsNullOrEmpty (dataEn)) {
                AddData(key, dataEn);
            }

        }
        // Counts successful loads only.
        ++ loadCount;
        return true;
    }
}

public class TranslationsLoader
{
    TranslationsData data;
    string dataUrl;
    SystemLanguage lang;
    Action onUpdated;

    string JsonDataFile;
    public TranslationsLoader(TranslationsData data, string translationsUrl, SystemLanguage lang)
    {
        this.data = data;
        this.lang = lang;

        this.JsonDataFile = "TranslationsData_" + lang;
        // Appends a parameter such as &lang=english, so translationsUrl is expected to already
        // contain a query string.
        this.dataUrl = translationsUrl + "&lang=" + lang.ToString().ToLower();
    }

    public string DataUrl
    {
        get { return this.dataUrl;}
    }

    public void StartLoading(MonoBehaviour mb, bool forceReload, Action onUpdated)
    {
        this.onUpdated = onUpdated;
		// Unless forced, a cached file that parses ends the call without a download.
		if (!forceReload && LoadFromFile ())
			return;
        data.isLoading = true;
		data.loadingError = string.Empty;
        mb.StartCoroutine (DownloadTranslations ());
    }

    public bool LoadFromFile()
    {
        var txt = DataFileManager.Instance.ReadFile(JsonDataFile);
        return LoadFromString(txt);
    }

    IEnumerator DownloadTranslations()
    {
        Debug.Log("<color=aqua>Download Translations.. " + lang + "</color>");
        WWW www = new WWW(DataUrl);
        yield return www;
        // The text and error are read before Dispose releases the request.
        string txt = www.text;
        string error = www.error;
        www.Dispose();
        try {
            // A transport error takes precedence over the parse result, and a parse failure keeps
            // any error LoadFromString already set. isLoading is cleared on every path.
            if (!string.IsNullOrEmpty(error)) {
                data.loadingError = error;
            } else if (LoadFromString(txt)) {
                // The text is cached only after it parses, so the next unforced StartLoading can
                // use it.
                WriteToFile(txt);
            } else if (string.IsNullOrEmpty(data.loadingError)) {
                data.loadingError = "null text!";
            }
        }
        catch (System.Exception e) {
            data.loadingError = e.ToString();
        }
        data.isLoading = false;
    }

    public void WriteToFile(string txt)
    {
        DataFileManager.Instance.WriteFile(JsonDataFile, txt);
    }

    public bool LoadFromString(string txt)
    {
        // On success, clears the loading state and runs onUpdated, which Translations passes in as
        // FireOnUpdated.
        if (data.LoadFromString(txt))
        {
            data.isLoading = false;
			data.loadingError = string.Empty;

			if(this.onUpdated != null)
				this.onUpdated();
            return true;
		}
        return false;
	}
}
