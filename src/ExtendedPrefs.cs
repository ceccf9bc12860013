using UnityEngine;

/// <summary>
/// PlayerPrefs for values it has no type for; a long is kept as its text.
/// </summary>
public static class ExtendedPrefs
{
    public static void SetLong(string key, long value)
    {
        PlayerPrefs.SetString(key, value.ToString());
    }

    public static long GetLong(string key)
    {
        long value;
        long.TryParse(PlayerPrefs.GetString(key), out value);
        return value;
    }
}
