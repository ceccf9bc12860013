/*
 * Persists player settings in PlayerPrefs through static properties and converts a snapshot of
 * three of them to and from JSON. The private constructor copies the default car, nickname and
 * charity bonus into the public fields, and Serialize writes that snapshot with JsonUtility. Save
 * on a deserialized instance writes those fields back to PlayerPrefs.
 */
using UnityEngine;

public class GameState
{
    GameState()
    {
        defaultCar = DefaultCar;
        nickname = Nickname;
        charityBonus = CharityBonus;
    }

    #region Static

    public static string DefaultCar
    {
        get { return PlayerPrefs.GetString("player_car"); }
        set { PlayerPrefs.SetString("player_car", value); }
    }

    public static string Nickname
    {
        get { return PlayerPrefs.GetString("player_nickname", "Player"); }
        set { PlayerPrefs.SetString("player_nickname", value); }
    }

    public static float CharityBonus
    {
        // The key is the text form of the string hash of that literal, not the literal itself.
        get { return PlayerPrefs.GetFloat("charity_bonus".GetHashCode().ToString()); }
        set { PlayerPrefs.SetFloat("charity_bonus".GetHashCode().ToString(), value); }
    }

    public static string CameraMode
    {
        get { return PlayerPrefs.GetString("camera_mode"); }
        set { PlayerPrefs.SetString("camera_mode", value); }
    }

    /// <summary> Get or set player car state. True for player in the car. False for player on the ground. </summary>
    public static bool IsPlayerInCar
    {
        // Stored as 1 or 0, and a missing key reads as on foot.
        get { return PlayerPrefs.GetInt("player_in_car", 0) == 1; }
        set { PlayerPrefs.SetInt("player_in_car", value ? 1 : 0); }
    }

    #endregion

    public string defaultCar;
    public string nickname;
    public float charityBonus;

    public void Save()
    {
        DefaultCar = defaultCar;
        Nickname = nickname;
        CharityBonus = charityBonus;
    }

    #region Serialization

    public static string Serialize()
    {
        return JsonUtility.ToJson(new GameState());
    }

    public static GameState Deserialize(string json)
    {
        return JsonUtility.FromJson<GameState>(json);
    }

    #endregion
}
