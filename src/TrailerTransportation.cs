/*
 * Timed mission to hook up a trailer and bring it to the end trigger. Reset shows the trailer
 * kinematic at its stored start pose. Start makes it physical and targets its thumb, and each
 * connection change swaps the target between the end trigger and the thumb. Ending the mission
 * disconnects the trailer, and disabling it hides the trailer and restores its start pose.
 */
using UnityEngine;

public class TrailerTransportation : TimedMission
{
	[Header("Trailer transportation")]
	public Trailer trailer;

	[Header("Target")]
	public Transform endTrigger;
	[Space]
	public string trailerTargetTextId;
	public string destinationTargetTextId;

	[Header("Reward")]
	public int reward = 1000;

	Vector3 originTrailerPos;
	Quaternion originTrailerRot;
	TrailerInteractiveThumb thumb;
	Rigidbody trailerRig;

	protected override void Awake()
	{
		base.Awake();

		// This pose, captured once, is what OnMissionDisable restores.
		originTrailerPos = trailer.transform.position;
		originTrailerRot = trailer.transform.rotation;
		thumb = trailer.GetComponentInChildren<TrailerInteractiveThumb>();
		trailerRig = trailer.GetComponent<Rigidbody>();
	}

	void Trailer_onConnectionStateChanged(Trailer trailer, bool connected)
	{
		// The end trigger is active only while the trailer is connected.
		endTrigger.gameObject.SetActive(connected);
		ClearTargets();

		if (connected)
			ApplyTarget(endTrigger, destinationTargetTextId, true, false);
		else
			ApplyTarget(thumb.transform, trailerTargetTextId, true, false);
	}

	protected override void OnMissionDisable()
	{
		trailer.gameObject.SetActive(false);
		trailer.transform.position = originTrailerPos;
		trailer.transform.rotation = originTrailerRot;
	}

	protected override void OnMissionStart()
	{
		base.OnMissionStart();
		trailerRig.isKinematic = false;

		endTrigger.gameObject.SetActive(false);
		thumb.gameObject.SetActive(true);

		ApplyTarget(thumb.transform, trailerTargetTextId, true, false);
	}

	protected override void OnMissionEnd(bool success)
	{
		base.OnMissionEnd(success);

		trailer.Connection.Disconnect(transform);
	}

	protected override void OnMissionReset()
	{
		thumb.gameObject.SetActive(false);
		trailer.gameObject.SetActive(true);
		// Kinematic keeps the trailer fixed in place until OnMissionStart turns physics back on.
		trailerRig.isKinematic = true;
	}

	protected override void OnReward()
	{
		if (ui.finalReward) ui.finalReward.text = reward.ToString();
		if (money) money.AddMoney(reward);
	}

	public override void OnPlayerInMissionTrigger(MissionTrigger.Type type, bool inTrigger)
	{
		base.OnPlayerInMissionTrigger(type, inTrigger);

		// The reward text is set only on entering the JUMP trigger.
		if (inTrigger && type == MissionTrigger.Type.JUMP)
		{
			ui.reward.text = reward.ToString();
		}
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		// Subscribed only while enabled, matching the removal in OnDisable.
		trailer.onConnectionStateChanged += Trailer_onConnectionStateChanged;
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		trailer.onConnectionStateChanged -= Trailer_onConnectionStateChanged;
	}
}
