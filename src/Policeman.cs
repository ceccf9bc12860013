/*
 * Sets the animator's "stage" integer to a default or a caught value when the post asks, and
 * reports any hit on the policeman to the parent PolicePost.
 */
using UnityEngine;

public class Policeman : MonoBehaviour, Hittable
{
	public int defaultStage;
	Animator animator;

	PolicePost post;

	public int caughtStage = 1;

	void Awake()
	{
		animator = GetComponentInChildren<Animator>();
		post = GetComponentInParent<PolicePost>();

		if (animator)
		{
			animator.SetInteger("stage", defaultStage);
		}
	}

	public void OnCaughtCriminal()
	{
		if (animator) animator.SetInteger("stage", caughtStage);
	}

	public void OnReleased()
	{
		if (animator) animator.SetInteger("stage", defaultStage);
	}

	public void Hit(Weapon weapon, GameObject hitter)
	{
		post.OnPolicemanHit();
	}
}
