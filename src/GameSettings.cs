using UnityEngine;

/// <summary>
/// The player's settings, kept in PlayerPrefs as GameState keeps its values.
/// </summary>
public class GameSettings
{
    public static readonly GameSettings Instance = new GameSettings();

    public bool ManualTransmission
    {
        get { return PlayerPrefs.GetInt("manual_transmission", 0) == 1; }
        set { PlayerPrefs.SetInt("manual_transmission", value ? 1 : 0); }
    }

    public bool DamageEnabled
    {
        get { return PlayerPrefs.GetInt("damage_enabled", 1) == 1; }
        set { PlayerPrefs.SetInt("damage_enabled", value ? 1 : 0); }
    }
}
