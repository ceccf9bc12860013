using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The mission panel that all missions share.
/// </summary>
public class MissionUI : MonoBehaviour
{
	public Text reward;
	public Text finalReward;
}
