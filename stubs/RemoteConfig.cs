// Stand-in for the remote-config server: no server is reached, so it holds only the values a caller
// put in it and answers the default for any other key.
using System.Collections.Generic;

/// <summary>
/// Remote config values
/// </summary>
public static class RemoteConfig
{
    private static readonly Dictionary<string, int> sValues = new Dictionary<string, int>();

    public static void SetInt(string key, int value)
    {
        sValues[key] = value;
    }

    public static int GetInt(string key, int defaultValue)
    {
        int value;
        return sValues.TryGetValue(key, out value) ? value : defaultValue;
    }
}
