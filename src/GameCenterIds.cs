/*
 * Maps each GameCenterId to the value of the same-named public static field on GPGSIds, found by
 * reflection on first request and cached per id.
 */
using System.Reflection;

static class GameCenterIds
{
    /// <summary>
    /// One cached name per id value; null means the id has not been looked up yet.
    /// </summary>
    static string[] names = new string[(int)GameCenterId.Count];

    public static string Name(GameCenterId id)
    {
        int intId = (int)id;
        // Out-of-range ids return an empty string without caching.
        if (intId >= 0 && intId < names.Length)
        {
            string name = names[intId];
            if (name == null)
            {
                // An empty result is cached too, so a missing field is looked up only once.
                name = names [intId] = FindNameOf (id);
            }
            return name;
        }
        else
            return string.Empty;
    }

    static string FindNameOf(GameCenterId id)
    {
        string idName = id.ToString ();
        var idType = typeof(GPGSIds);
        var constInfo = idType.GetField (idName, BindingFlags.Public|BindingFlags.Static);
        if (constInfo == null)
            return string.Empty;
        // GetValue(null) reads the static field, and its value, not its name, is returned.
        return constInfo.GetValue (null).ToString ();
    }
}
