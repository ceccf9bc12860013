using UnityEngine;

/// <summary>
/// Reports the player entering and leaving this volume to the Mission on a parent object.
/// </summary>
[RequireComponent(typeof(Collider))]
public class MissionTrigger : MonoBehaviour
{
	public enum Type
	{
		JUMP, END
	}

	public Type type = Type.JUMP;
	public LayerMask mask = 0;

	Mission mission;

	void Awake()
	{
		mission = GetComponentInParent<Mission>();
	}

	void OnTriggerEnter(Collider c)
	{
		if (Utilities.IsMaskContainsLayer(mask, c.gameObject.layer))
			mission.OnPlayerInMissionTrigger(type, true);
	}

	void OnTriggerExit(Collider c)
	{
		if (Utilities.IsMaskContainsLayer(mask, c.gameObject.layer))
			mission.OnPlayerInMissionTrigger(type, false);
	}
}
