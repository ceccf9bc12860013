/*
 * Moves toward the point given to MoveTo at walkSpeed units per second while walking, and raises
 * onReachDestination once on arrival. A Hit counts only while the human is hittable and not yet
 * dead, and raises onDead once. SetStage writes the Animator's stage integer when an Animator was
 * found, and Reset clears death and walking and returns the stage to 0.
 */
using UnityEngine;

/// <summary>
/// A person in a mission: walks where it is sent, and dies from a hit while it is hittable.
/// </summary>
public class MissionHuman : MonoBehaviour, Hittable
{
	public delegate void HumanDelegate(MissionHuman human);
	public event HumanDelegate onDead;
	public event HumanDelegate onReachDestination;

	public bool hittable;
	public float walkSpeed = 2;

	Animator animator;
	Vector3 destination;
	bool walking;

	public bool IsDead { get; private set; }

	void Awake()
	{
		animator = GetComponentInChildren<Animator>();
	}

	public void Hit(Weapon weapon, GameObject hitter)
	{
		if (!hittable || IsDead) return;

		IsDead = true;
		walking = false;
		if (onDead != null) onDead(this);
	}

	public void MoveTo(Vector3 position)
	{
		destination = position;
		walking = true;
	}

	void Update()
	{
		if (!walking) return;

		transform.position = Vector3.MoveTowards(transform.position, destination, walkSpeed * Time.deltaTime);
		// MoveTowards returns the destination itself once it is within one step, so this equality
		// is eventually reached.
		if (transform.position == destination)
		{
			walking = false;
			if (onReachDestination != null) onReachDestination(this);
		}
	}

	public void SetStage(int stage)
	{
		if (animator) animator.SetInteger("stage", stage);
	}

	public void Reset()
	{
		IsDead = false;
		walking = false;
		SetStage(0);
	}
}
