/*
 * Taxi mission. On reset it takes one pooled human per child point and places it there. While the
 * player is in the JUMP trigger, honking starts the mission if the current car has at least as
 * many seats as there are points, and shows a popup otherwise. Starting pairs each human with a
 * seat and walks it there. Each arrival seats that human, and once every paired seat is occupied
 * the destination becomes the target. Disabling the mission returns the humans, frees the seats
 * and clears both collections.
 */
using System.Collections.Generic;
using UnityEngine;

public class TaxiMission : Mission
{
	[Header("Taxi mission")]
	public int reward = 500;
	[Space]
	public GameObject[] humanPrefabs = new GameObject[0];
	[Space]
	public Transform destination;
	[Space]
	public string destinationTargetTextId;

	[Header("Popup not enought sit places in car")]
	public string titleTextId;
	public string messageTextId;

	PrefabPool[] prefabPools = new PrefabPool[0];
	Points points;

	List<MissionHuman> humans = new List<MissionHuman>();
	Dictionary<MissionHuman, SitPlace> places = new Dictionary<MissionHuman, SitPlace>();

	protected override void Awake()
	{
		base.Awake();

		prefabPools = PrefabPool.CreatePoolArray(humanPrefabs);
		points = GetComponentInChildren<Points>();
	}

	public override void OnPlayerInMissionTrigger(MissionTrigger.Type type, bool inTrigger)
	{
		base.OnPlayerInMissionTrigger(type, inTrigger);
		ui.reward.text = reward.ToString();

		if (type == MissionTrigger.Type.JUMP)
		{
			if (inTrigger)
			{
				// The horn listener exists only inside the JUMP trigger, and the handler
				// unsubscribes itself once the mission starts.
				GlobalEvents.onCarHorn += GlobalEvents_onCarHorn;
			}
			else
			{
				GlobalEvents.onCarHorn -= GlobalEvents_onCarHorn;
			}
		}
	}

	void GlobalEvents_onCarHorn(RCC_CarControllerV3 arg)
	{
		// Four seats with three points starts the mission; two seats with three points shows the
		// popup instead.
		if (gameController.CurrentCar.behaviour.SitPlaces.Length >= points.points.Count)
		{
			GlobalEvents.onCarHorn -= GlobalEvents_onCarHorn;
			StartMission();
		}
		else
		{
			UIPopup.ShowPopup(titleTextId, messageTextId, true, 8f, 0.2f);
		}
	}

	protected override void OnReward()
	{
		ui.finalReward.text = reward.ToString();
		if (money) money.AddMoney(reward);
	}

	protected override void OnMissionDisable()
	{
		foreach (MissionHuman human in humans)
		{
			human.Reset();
			human.gameObject.SetActive(false);
			human.transform.parent = transform;

			// Humans never paired with a seat have no entry, hence the key check.
			if (places.ContainsKey(human)) places[human].Free();
		}
		humans.Clear();
		places.Clear();
	}

	void OnHumanReachDestination(MissionHuman human)
	{
		human.onReachDestination -= OnHumanReachDestination;
		human.SetStage(2);

		SitPlace place = places[human];

		human.transform.parent = place.transform;
		human.transform.localPosition = Vector3.zero;
		human.transform.localRotation = Quaternion.identity;

		place.Occupy();

		bool reachedAll = true;
		foreach (SitPlace p in places.Values)
		{
			// Any destroyed or unoccupied seat keeps this false, so the destination target appears
			// only after the last paired human arrives.
			if (!p || !p.Occupied) reachedAll = false;
		}

		if (reachedAll)
		{
			ApplyTarget(destination, destinationTargetTextId, true, false);
		}
	}

	protected override void OnMissionReset()
	{
		for (int i = 0; i < points.points.Count; i++)
		{
			Transform p = points.points[i];
			// Each point draws from a randomly chosen prefab's pool.
			MissionHuman human = prefabPools[Random.Range(0, prefabPools.Length)].GetObject().GetComponent<MissionHuman>();
			human.Reset();
			human.transform.parent = transform;
			human.transform.position = p.position;
			human.transform.rotation = p.rotation;

			humans.Add(human);
		}
	}

	protected override void OnMissionStart()
	{
		SitPlace[] places = gameController.CurrentCar.behaviour.SitPlaces;

		for (int i = 0; i < places.Length && i < humans.Count; i++)
		{
			SitPlace place = places[i];
			MissionHuman human = humans[i];
			human.onReachDestination += OnHumanReachDestination;
			human.MoveTo(place.EnterPosition);
			this.places.Add(human, place);
		}
	}

	protected override void OnMissionEnd(bool success)
	{

	}
}
