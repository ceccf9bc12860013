/*
 * Shows the speed panel while a PolicePost is attached, and swaps to the stop panel with a reason
 * and a price when the post reports a stop or a policeman hit. AttachPost and DetachPost hold one
 * post at a time. The pay and surrender buttons forward to that post.
 */
using UnityEngine;
using UnityEngine.UI;
using LocalizationWizard;

public class PoliceUI : MonoBehaviour
{
	public bool log;
	[Space]
	public GUIGroup ui;
	[Space]
	public Image image;
	public Text speedText;
	public Text speedLimitText;
	public Gradient speedColorGradient = new Gradient();
	[Space]
	public GUIGroup stopUI;
	public Text reasonText;
	public Text priceText;
	[Space]
	public string speedLimitReasonTextId;
	public string hitPolicemanReasonTextId;

	PolicePost post;
	GameController gameController;
	TextLocalizationManager localization;

	void Awake()
	{
		ui.gameObject.SetActive(false);
		stopUI.gameObject.SetActive(false);

		localization = FindObjectOfType<TextLocalizationManager>();
		gameController = FindObjectOfType<GameController>();
	}

	void OnEnable()
	{
		GlobalEvents.onPlayerInCarStateChanged += GlobalEvents_onPlayerInCarStateChanged;
	}

	void OnDisable()
	{
		GlobalEvents.onPlayerInCarStateChanged -= GlobalEvents_onPlayerInCarStateChanged;
	}

	void GlobalEvents_onPlayerInCarStateChanged(bool arg1, RCC_EnterExitCar arg2)
	{
		// Follows the player entering or leaving a car only while a post is attached, and only
		// when visibility actually differs.
		if (post && arg1 != ui.IsShown)
			ui.SetVisible(arg1);
	}

	public void AttachPost(PolicePost post)
	{
		if (log) Debug.LogFormat("Attach post : {0}", post.gameObject.name);
		this.post = post;
		ui.Show();

		if (post)
		{
			priceText.text = post.speedLimitTicket.ToString();
			// speedText shows the limit, not the live speed.
			speedText.text = post.limitSpeed.ToString();
		}
	}

	public void DetachPost()
	{
		if (log) Debug.LogFormat("Detach post : {0}", post.gameObject.name);
		post = null;
		ui.Hide();
		stopUI.Hide();
	}

	public void OnPolicemanHit()
	{
		priceText.text = post.hitPolicemanTicket.ToString();
		ui.Hide();
		stopUI.Show();
		reasonText.text = localization.GetValue(hitPolicemanReasonTextId);
	}

	public void OnCarStopped()
	{
		priceText.text = post.speedLimitTicket.ToString();
		ui.Hide();
		stopUI.Show();
		reasonText.text = localization.GetValue(speedLimitReasonTextId);
	}

	void Update()
	{
		if (post != null && post.Car && !post.IsCarStopped && gameController.IsPlayerInCar)
		{
			// The ratio is clamped to 0..1 by Gradient.Evaluate. At 45 against a limit of 90 it
			// reads the midpoint, and any speed at or over the limit reads the end colour.
			image.color = speedColorGradient.Evaluate(post.Car.speed / post.limitSpeed);
			speedLimitText.enabled = post.Car.speed > post.limitSpeed;
		}
	}

	public void OnPayButtonPressed()
	{
		if (post) post.PayAndGo();
	}

	public void OnSurrenderButtonPressed()
	{
		if (post) post.MoveCarToThePoliceStation();
	}
}
