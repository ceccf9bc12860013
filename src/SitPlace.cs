using UnityEngine;

/// <summary>
/// A passenger seat; a passenger walks to the enter door's position before sitting down.
/// </summary>
public class SitPlace : MonoBehaviour
{
	public Transform enterDoor;

	public Vector3 EnterPosition { get { return enterDoor ? enterDoor.position : transform.position; } }
	public bool Occupied { get; private set; }

	public void Occupy()
	{
		Occupied = true;
	}

	public void Free()
	{
		Occupied = false;
	}
}
