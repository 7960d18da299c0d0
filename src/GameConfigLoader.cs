/*
 * Reads the bundled game-config JSON from Resources, parses it and fills the shared Config object,
 * then clears its loading flag and raises its update event. On empty text or a parse failure it
 * records an error string on Config and returns false.
 */
using UnityEngine;
using JsonIO;

public class GameConfigLoader
{
    readonly string JsonDataFile = "GameConfigData";

	GameConfig.Config config;

	public GameConfigLoader(GameConfig.Config config)
	{
		this.config = config;
	}

	public void StartLoading()
	{
        LoadFromFile();
    }

   public bool LoadFromFile()
    {
        string txt = Resources.Load<TextAsset>("data/gameconfig").text;
        return LoadFromString(txt);
    }    

    bool LoadFromString(string txt)
    {
        if (string.IsNullOrEmpty(txt))
        {
            config.loadingError = "null text!";
            return false;
        }

        var json = SimpleJSON.JSON.Parse(txt);
        if (json == null)
        {
            config.loadingError = "Parsing error!";
            return false;
        }

        // JsonReader fills fields by their DataName keys, and the returned object replaces the
        // stored reference before the flag is cleared and the event raised.
        config = (GameConfig.Config)JsonReader.LoadObject(json, config, typeof(GameConfig.Config));
        config.isLoading = false;
        config.FireOnUpdated();

        return true;
    }


}
