/*
 * Shows the drowning countdown while the player is drowning. It listens to DrowningController's
 * static state event and keeps the reporting controller only while drowning. Each OnGUI pass fills
 * the image with the progress and writes the seconds left.
 */
using UnityEngine;
using UnityEngine.UI;

public class DrowningUI : MonoBehaviour
{
    public GUIGroup ui;

    [Space]
    public Image drowningImage;
    public Text timerText;

    DrowningController controller;

    void Awake()
    {
    }

    void OnEnable()
    {
        ui.gameObject.SetActive(false);
        DrowningController.onPlayerDrowningStateChanged += DrowningController_onPlayerDrowningStateChanged;
    }

    void OnDisable()
    {
        DrowningController.onPlayerDrowningStateChanged -= DrowningController_onPlayerDrowningStateChanged;
    }

    void DrowningController_onPlayerDrowningStateChanged(bool isDrowning, DrowningController controller)
    {
        ui.SetVisible(isDrowning);
        this.controller = isDrowning ? controller : null;
    }

    void OnGUI()
    {
        if (controller != null && !controller.IsPlayerDrowned)
        {
            drowningImage.fillAmount = controller.DrowningProgress;
            // The countdown shows one decimal place; for example, drowningTime 5 with a timer of
            // 1.26 shows 3.7.
            timerText.text = string.Format("{0:0.0}", controller.drowningTime - controller.DrowningTimer);
        }
    }
}
