using UnityEngine;

/// <summary>
/// The car's seats and opening parts.
/// </summary>
public class CarBehaviour : MonoBehaviour
{
	public SitPlace[] SitPlaces { get; private set; }

	bool trunkOpened;

	void Awake()
	{
		SitPlaces = GetComponentsInChildren<SitPlace>(true);
	}

	/// <summary> The first free seat, or null when all are taken. </summary>
	public SitPlace GetSitPlace()
	{
		foreach (SitPlace place in SitPlaces)
		{
			if (!place.Occupied) return place;
		}
		return null;
	}

	public bool IsCarPartOpened(CarPartType part)
	{
		return part == CarPartType.TRUNK && trunkOpened;
	}

	/// <summary> The car UI's trunk button. </summary>
	public void SetTrunkOpened(bool opened)
	{
		trunkOpened = opened;
	}
}
