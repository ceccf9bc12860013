using UnityEngine;

/// <summary>
/// The place in a car where items are carried.
/// </summary>
public class CarTrunk : MonoBehaviour
{
	/// <summary> Puts the object into the trunk of the player's current car. </summary>
	public static TrunkItem PutNext(GameObject item)
	{
		CarTrunk trunk = FindObjectOfType<GameController>().CurrentCar.controller.GetComponentInChildren<CarTrunk>(true);

		item.transform.SetParent(trunk.transform);
		item.transform.localPosition = Vector3.zero;
		item.transform.localRotation = Quaternion.identity;

		TrunkItem trunkItem = item.GetComponent<TrunkItem>();
		return trunkItem ? trunkItem : item.AddComponent<TrunkItem>();
	}
}
