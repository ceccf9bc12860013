using UnityEngine;

/// <summary>
/// An object carried in a car's trunk.
/// </summary>
public class TrunkItem : MonoBehaviour
{
	/// <summary> Takes the item out of the trunk and puts it under the given parent. </summary>
	public void Get(Transform parent)
	{
		transform.SetParent(parent);
	}
}
