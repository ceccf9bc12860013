/*
 * Marks the parent PolicePost's inner zone: CarInPost is on while a collider on the post's mask
 * layer is inside this trigger, and off once it leaves.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class PolicePostTrigger : MonoBehaviour
{
	PolicePost post;

	void Awake()
	{
		post = GetComponentInParent<PolicePost>();
	}

	void OnTriggerEnter(Collider c)
	{
		if (Utilities.IsMaskContainsLayer(post.mask, c.gameObject.layer))
		{
			post.CarInPost = true;
		}
	}

	void OnTriggerExit(Collider c)
	{
		if (Utilities.IsMaskContainsLayer(post.mask, c.gameObject.layer))
		{
			post.CarInPost = false;
		}
	}
}
