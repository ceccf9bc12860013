/*
 * Cycles a set of lens-flare objects so exactly one is active at a time, advancing every interval
 * seconds. Enabling starts the cycle with every flare off, and disabling stops it and switches
 * them all off again.
 */
using System.Collections;
using UnityEngine;

public class PoliceBlinker : MonoBehaviour
{
	public float interval = 0.5f;
	public LensFlare[] blinkFlares = new LensFlare[0];

	Coroutine blinkRoutine;

	void OnEnable()
	{
		// An empty array is filled from children, including inactive ones, because the flares are
		// deactivated as they cycle.
		if (blinkFlares.Length == 0) blinkFlares = GetComponentsInChildren<LensFlare>(true);

		foreach (var item in blinkFlares)
		{
			item.gameObject.SetActive(false);
		}
		blinkRoutine = StartCoroutine(UpdateState());
	}

	void OnDisable()
	{
		if (blinkRoutine != null) StopCoroutine(blinkRoutine);
		blinkRoutine = null;
		foreach (var item in blinkFlares)
		{
			item.gameObject.SetActive(false);
		}
	}

	IEnumerator UpdateState()
	{
		yield return null;

		int index = 0;
		while (true)
		{
			for (int i = 0; i < blinkFlares.Length; i++)
			{
				blinkFlares[i].gameObject.SetActive(i == index);
			}

			yield return new WaitForSeconds(interval);
			index = (index + 1) % blinkFlares.Length;
		}
	}
}
