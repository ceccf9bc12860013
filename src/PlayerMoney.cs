using UnityEngine;

/// <summary>
/// The player's balance, kept in PlayerPrefs so a restart keeps it.
/// </summary>
public class PlayerMoney : MonoBehaviour
{
	const string PrefsKey = "player_money";

	public int Money
	{
		get { return PlayerPrefs.GetInt(PrefsKey, 0); }
		private set { PlayerPrefs.SetInt(PrefsKey, value); }
	}

	public void AddMoney(int amount)
	{
		Money += amount;
	}

	/// <summary> Spends the amount; false, and nothing spent, when the balance does not cover it. </summary>
	public bool GetMoney(int amount)
	{
		if (Money < amount) return false;

		Money -= amount;
		return true;
	}
}
