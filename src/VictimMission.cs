/*
 * Mission that branches on which side the player takes. A victim death sets HELP_MAFIA, and the
 * body can then be captured into an open trunk for the huckster trigger. A first bandit death sets
 * HELP_VICTIM: the surviving bandits turn toward the player, and the victim walks to a seat or the
 * car and rides to the airport trigger. The stage selects the active end trigger, who can be hit
 * and the reward, so UpdateTriggers and UpdateHumans rerun after each stage change.
 */
using System.Collections;
using UnityEngine;

public class VictimMission : Mission
{
	public enum MissionState
	{
		/// <summary>
		/// UNDEFINED means no side has been chosen; Reward returns 0 for it.
		/// </summary>
		UNDEFINED = 0, HELP_VICTIM, HELP_MAFIA
	}

	[Header("Victim")]
	public MissionHuman victim;
	[Space]
	public Transform deadVictim;
	[Space]
	public Transform hucksterEndTrigger;
	public Transform airportEndTrigger;

	[Header("Popup trunk")]
	public string titleTextId;
	public string messageTrunkClosedId;
	public string messageTrunkFullId;

	public MissionHuman[] bandits = new MissionHuman[0];

	[Header("Target text")]
	public string objectTargetTextId;
	public string destinationTargetTextId;

	Transform playerTransform;
	InteractiveThumb victimThumb;
	TrunkItem victimInTrunk;
	SitPlace victimSitPlace;
	[HideInInspector]
	public MissionState stage;

	[Header("Reward")]
	public int mafiaReward = 500;
	public int victimReward = 1000;

	public int Reward
	{
		get
		{
			switch (stage)
			{
				case MissionState.HELP_MAFIA:
					return mafiaReward;

				case MissionState.HELP_VICTIM:
					return victimReward;

				default:
					return 0;
			}
		}
	}

	protected override void Awake()
	{
		base.Awake();

		victimThumb = victim.GetComponentInChildren<InteractiveThumb>(true);
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		victim.onDead += Victim_onDead;
		foreach (MissionHuman human in bandits) human.onDead += Bandit_onDead;
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		victim.onDead -= Victim_onDead;
		foreach (MissionHuman human in bandits) human.onDead -= Bandit_onDead;
	}

	protected override void OnMissionStart()
	{
		stage = MissionState.UNDEFINED;
		UpdateTriggers();
		UpdateHumans();

		victim.onReachDestination += Victim_onReachDestination;
		// Tracks the car while the player is in it and the player on foot otherwise; the in-car
		// event handler keeps this current for the bandits' facing.
		playerTransform = gameController.CurrentCar.enterExit.isPlayerIn ? gameController.CurrentCar.enterExit.transform : gameController.player.transform;
		GlobalEvents.onPlayerInCarStateChanged += GlobalEvents_onPlayerInCarStateChanged;
	}

	protected override void OnReward()
	{
		if (ui.finalReward) ui.finalReward.text = Reward.ToString();
		if (money) money.AddMoney(Reward);
	}

	protected override void OnMissionReset()
	{
		victim.transform.SetParent(transform);
		victim.gameObject.SetActive(true);
		victim.Reset();

		foreach (MissionHuman human in bandits) human.Reset();

		deadVictim.gameObject.SetActive(false);
		victimThumb.gameObject.SetActive(false);

		UpdateHumans();
	}

	protected override void OnMissionDisable()
	{
		foreach (MissionHuman human in bandits)
			human.SetStage(0);

		deadVictim.gameObject.SetActive(false);
		victim.gameObject.SetActive(false);

		UpdateHumans();
	}

	protected override void OnMissionEnd(bool success)
	{
		if (!success) OnReward();

		if (victimSitPlace)
		{
			victimSitPlace.Free();
			victimSitPlace = null;
		}

		victim.onReachDestination -= Victim_onReachDestination;
		GlobalEvents.onPlayerInCarStateChanged -= GlobalEvents_onPlayerInCarStateChanged;
		deadVictim.gameObject.SetActive(false);

		if (victimInTrunk)
		{
			victimInTrunk.Get(transform);
			victimInTrunk = null;
		}
	}

	public void OnVictimCaptured()
	{
		// Capture needs the trunk open. The live victim is swapped for the deadVictim object,
		// which is what goes into the trunk.
		if (gameController.CurrentCar.behaviour.IsCarPartOpened(CarPartType.TRUNK))
		{
			ApplyTarget(hucksterEndTrigger, destinationTargetTextId, true, false);
			victim.gameObject.SetActive(false);
			deadVictim.gameObject.SetActive(true);
			victimInTrunk = CarTrunk.PutNext(deadVictim.gameObject);
		}
		else
		{
			UIPopup.ShowPopup(titleTextId, messageTrunkClosedId, true, 8f, 0.2f);
		}
	}


	void Victim_onDead(MissionHuman human)
	{
		stage = MissionState.HELP_MAFIA;
		UpdateTriggers();
		UpdateHumans();
		foreach (MissionHuman bandit in bandits) bandit.SetStage(0);
		ApplyTarget(victim.transform, objectTargetTextId, true, false);
	}

	void Bandit_onDead(MissionHuman human)
	{
		// Only the first bandit death switches the stage and sends the victim off; later deaths
		// just refresh the triggers and hittability.
		if (stage != MissionState.HELP_VICTIM)
		{
			stage = MissionState.HELP_VICTIM;

			StartCoroutine(MakeBanditsAngry());

			// GetSitPlace may return nothing. Without a seat, or without an enter door, the victim
			// walks to the car's position instead.
			victimSitPlace = gameController.CurrentCar.behaviour.GetSitPlace();
			if (victimSitPlace && victimSitPlace.enterDoor)
			{
				victim.MoveTo(victimSitPlace.EnterPosition);
			}
			else
				victim.MoveTo(gameController.CurrentCar.controller.transform.position);
		}

		UpdateTriggers();
		UpdateHumans();
	}

	void Victim_onReachDestination(MissionHuman human)
	{
		// Reached only on the rescue path; with no free seat the victim rides at the car's position.
		if (victimSitPlace) victimSitPlace.Occupy();

		victim.SetStage(2);
		victim.transform.SetParent(victimSitPlace ? victimSitPlace.transform : gameController.CurrentCar.controller.transform);
		victim.transform.localPosition = Vector3.zero;
		victim.transform.localRotation = Quaternion.identity;

		ApplyTarget(airportEndTrigger, destinationTargetTextId, true, false);
	}

	void UpdateTriggers()
	{
		// Each stage enables at most one end trigger, and UNDEFINED enables neither.
		airportEndTrigger.gameObject.SetActive(stage == MissionState.HELP_VICTIM);
		hucksterEndTrigger.gameObject.SetActive(stage == MissionState.HELP_MAFIA);
	}

	void UpdateHumans()
	{
		// The victim can be hit only while undecided, while bandits stay hittable until the mafia
		// side is chosen.
		victim.hittable = Started && !Finished && stage == MissionState.UNDEFINED;

		victimThumb.gameObject.SetActive(Started && !Finished && victim.IsDead);
		SetTargetEnabled(victim.transform, Started && !Finished && stage == MissionState.UNDEFINED);

		foreach (MissionHuman bandit in bandits)
		{
			bandit.hittable = Started && !Finished && (stage != MissionState.HELP_MAFIA);
			SetTargetEnabled(bandit.transform, Started && !Finished && stage == MissionState.UNDEFINED);
		}
	}

	void SetTargetEnabled(Transform root, bool enabled)
	{
		// Inactive children are searched too, since the target may currently be switched off.
		var t = root.GetComponentInChildren<CameraTarget>(true);
		if (t) t.gameObject.SetActive(enabled);
	}

	IEnumerator MakeBanditsAngry()
	{
		foreach (MissionHuman human in bandits)
		{
			if (!human.IsDead) human.SetStage(3);
		}

		// Re-aims surviving bandits every 0.1 s while the mission runs; once it finishes the loop
		// exits and they return to stage 0.
		while (Started && !Finished)
		{
			foreach (MissionHuman bandit in bandits)
			{
				if (!bandit.IsDead)
				{
					var rot = Quaternion.LookRotation(playerTransform.position - bandit.transform.position).eulerAngles;
					// Zeroing pitch and roll keeps bandits upright, turning them only around the
					// vertical axis.
					rot.x = rot.z = 0f;
					bandit.transform.rotation = Quaternion.Euler(rot);
				}
			}

			yield return new WaitForSeconds(.1f);
		}

		foreach (MissionHuman human in bandits)
		{
			if (!human.IsDead) human.SetStage(0);
		}
	}

	void GlobalEvents_onPlayerInCarStateChanged(bool arg1, RCC_EnterExitCar arg2)
	{
		playerTransform = arg1 ? arg2.transform : gameController.player.transform;
	}
}
