/*
 * Speed checkpoint. Its own trigger attaches it to the shared PoliceUI when a car on the mask
 * layer enters, and a PolicePostTrigger on or below it sets CarInPost for an inner zone. Speeding
 * in that zone, or hitting the policeman, holds the player: the horn plays, the policeman animates
 * and an arrest event is raised. The UI's buttons then call PayAndGo, which charges the matching
 * ticket, or MoveCarToThePoliceStation.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class PolicePost : ColliderTrigger
{
	public const string SPEED_LIMIT_REACHED = "speed_limit_reached";
	public const string POLICEMAN_HIT = "hit_police";

	public Transform carSpawn;
	public Transform policemanSpawn;

	Rigidbody carRig;

	PoliceUI ui;
	PlayerMoney money;

	public float limitSpeed = 90f;
	[Space]
	public int speedLimitTicket = 100;
	public int hitPolicemanTicket = 500;
	[Space]
	public LayerMask mask = 0;

	[Header("Car")]
	public GameObject[] cars = new GameObject[0];

	[Header("Policeman")]
	public GameObject[] policemans = new GameObject[0];

	Policeman policeman;
	Horn policeHorn;

	public bool CarInPost { get; set; }
	public RCC_CarControllerV3 Car { get; private set; }
	public bool IsCarStopped { get; private set; }
	public bool IsCriminalCaptured { get; private set; }

	void Awake()
	{
		ui = FindObjectOfType<PoliceUI>();
		money = FindObjectOfType<PlayerMoney>();

		if (cars.Length > 0)
		{
			var c = Instantiate(cars[Random.Range(0, cars.Length)], carSpawn);
			c.transform.localPosition = Vector3.zero;
			c.transform.localRotation = Quaternion.identity;

			// The horn is looked up only when a car is spawned, so it is null without cars.
			policeHorn = GetComponentInChildren<Horn>();
			// The horn loops until ResetCar stops it.
			policeHorn.source.loop = true;
		}

		if (policemans.Length > 0)
		{
			var cop = Instantiate(policemans[Random.Range(0, policemans.Length)], policemanSpawn);
			cop.transform.localPosition = Vector3.zero;
			cop.transform.localRotation = Quaternion.identity;
		}

		policeman = GetComponentInChildren<Policeman>();
	}

	protected override void OnTriggerEnter(Collider c)
	{
		base.OnTriggerEnter(c);
		if (Utilities.IsMaskContainsLayer(mask, c.gameObject.layer))
		{
			Car = c.GetComponentInParent<RCC_CarControllerV3>();
			carRig = Car.GetComponent<Rigidbody>();

			// Entering clears all three flags so an earlier car's state does not carry over;
			// CarInPost turns on only when the inner trigger reports the car.
			IsCriminalCaptured = IsCarStopped = CarInPost = false;
			ui.AttachPost(this);
		}
	}

	protected override void OnTriggerExit(Collider c)
	{
		base.OnTriggerExit(c);
		if (Utilities.IsMaskContainsLayer(mask, c.gameObject.layer))
		{
			Car = null;
			IsCriminalCaptured = IsCarStopped = CarInPost = false;
			ui.DetachPost();
		}
	}

	public void OnPolicemanHit()
	{
		if (policeHorn) policeHorn.Play();
		policeman.OnCaughtCriminal();
		ui.OnPolicemanHit();
		GlobalEvents.OnPlayerArrested(POLICEMAN_HIT);
	}

	void FixedUpdate()
	{
		// Checking IsCriminalCaptured makes StopCar run once per entry, even after ResetCar, until
		// the car exits or enters again.
		if (Car && !IsCriminalCaptured && CarInPost && Car.speed > limitSpeed)
		{
			StopCar();
		}
	}

	void Update()
	{
		if (IsCarStopped)
		{
			// Removes velocity times deltaTime each frame, so speed decays exponentially; at 60
			// fps about 1/60 of the remaining velocity goes each frame.
			carRig.velocity -= carRig.velocity * Time.deltaTime;
		}
	}

	void StopCar()
	{
		IsCarStopped = true;
		ui.OnCarStopped();
		IsCriminalCaptured = true;
		policeman.OnCaughtCriminal();
		if (policeHorn) policeHorn.Play();

		GlobalEvents.OnPlayerArrested(SPEED_LIMIT_REACHED);
	}

	public void ResetCar()
	{
		IsCarStopped = false;
		Car.handbrakeInput = Car.brakeInput = 0f;
		ui.stopUI.Hide();
		policeman.OnReleased();
		if (policeHorn) policeHorn.Stop();
	}

	public void PayAndGo()
	{
		// IsCarStopped picks the ticket: a speeding stop costs speedLimitTicket, otherwise
		// hitPolicemanTicket. If GetMoney returns false, the shop opens and nothing is reset.
		if (money.GetMoney(IsCarStopped ? speedLimitTicket : hitPolicemanTicket)) ResetCar();
		else ShopBehaviour.Show();
	}

	public void MoveCarToThePoliceStation()
	{
		GlobalEvents.OnRestartPressed();
	}
}
