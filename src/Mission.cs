using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the missions: the JUMP trigger offers the mission on the shared panel, StartMission runs
/// it, and reaching an END trigger while it runs ends it with success.
/// </summary>
public abstract class Mission : MonoBehaviour
{
	/// <summary>
	/// An objective the player is guided to.
	/// </summary>
	public class Target
	{
		public Transform target;
		public string textId;
		public bool showDistance;

		public override string ToString()
		{
			return target.name + ": " + textId;
		}
	}

	[Header("Mission")]
	public MissionUI ui;

	protected PlayerMoney money;
	protected GameController gameController;

	public bool Started { get; private set; }
	public bool Finished { get; private set; }
	public List<Target> Targets { get; private set; }

	protected virtual void Awake()
	{
		money = FindObjectOfType<PlayerMoney>();
		gameController = FindObjectOfType<GameController>();
	}

	protected virtual void OnEnable()
	{
		Started = Finished = false;
		ClearTargets();
		OnMissionReset();
	}

	protected virtual void OnDisable()
	{
		OnMissionDisable();
	}

	public virtual void OnPlayerInMissionTrigger(MissionTrigger.Type type, bool inTrigger)
	{
		if (type == MissionTrigger.Type.JUMP)
		{
			// The panel offers the mission only while it has not been started.
			ui.gameObject.SetActive(inTrigger && !Started);
		}
		else if (inTrigger && Started && !Finished)
		{
			EndMission(true);
		}
	}

	/// <summary> The mission panel's start button. </summary>
	public void StartMission()
	{
		Started = true;
		Finished = false;
		ui.gameObject.SetActive(false);

		OnMissionStart();
		GlobalEvents.OnMissionStart(this);
	}

	public void EndMission(bool success)
	{
		Finished = true;

		OnMissionEnd(success);
		if (success) OnReward();
		ClearTargets();

		GlobalEvents.OnMissionEnd(this, success);
	}

	/// <summary> Guides the player to the target; replace drops the objectives given before. </summary>
	protected void ApplyTarget(Transform target, string textId, bool replace, bool showDistance)
	{
		if (replace) Targets.Clear();
		Targets.Add(new Target { target = target, textId = textId, showDistance = showDistance });
	}

	protected void ClearTargets()
	{
		Targets = new List<Target>();
	}

	protected abstract void OnMissionStart();
	protected abstract void OnMissionEnd(bool success);
	protected abstract void OnMissionReset();
	protected abstract void OnMissionDisable();
	protected abstract void OnReward();
}
