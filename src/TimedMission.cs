using System.Collections;
using UnityEngine;

/// <summary>
/// A mission that must be done within timeLimit seconds of its start; running out ends it without
/// success.
/// </summary>
public abstract class TimedMission : Mission
{
	[Header("Time")]
	public float timeLimit = 300;

	Coroutine timer;

	protected override void OnMissionStart()
	{
		timer = StartCoroutine(TimeOut());
	}

	protected override void OnMissionEnd(bool success)
	{
		if (timer != null) StopCoroutine(timer);
		timer = null;
	}

	IEnumerator TimeOut()
	{
		yield return new WaitForSeconds(timeLimit);
		EndMission(false);
	}
}
