/*
 * Counts down drowningTime while the player, or the car with the player in it, is inside an
 * underwater volume but outside the surface volume. DrowningTrigger children report each entry and
 * exit, and every report restarts the countdown and raises onPlayerDrowningStateChanged. When the
 * wait ends, the player is marked drowned, the drowned UI and GlobalEvents.OnPlayerDrowned fire,
 * and the audio fades.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DrowningController : MonoBehaviour
{
    public delegate void DrowningDelegate(bool isDrowning, DrowningController controller);
    public static event DrowningDelegate onPlayerDrowningStateChanged;
    public LayerMask playerLayer = 0;
    public LayerMask carLayer = 0;

    [Space]
    public GUIGroup drownedUI;

    [Space]
    public float drowningTime = 5;

    GameController gameController;
    Collider drowningCollider;

    public bool IsPlayerAboveWater { get; private set; }
    public bool IsPlayerUnderWater { get; private set; }
    public bool IsPlayerDrowned { get; private set; }
    public bool IsPlayerDrowning { get { return IsPlayerUnderWater && !IsPlayerAboveWater; } }
    public float DrowningTimer { get; private set; }
    /// <summary>
    /// Fraction of the wait already used; for example, a timer of 2 with drowningTime 5 gives 0.4.
    /// </summary>
    public float DrowningProgress { get { return DrowningTimer / drowningTime; } }

    void OnEnable()
    {
        gameController = FindObjectOfType<GameController>();
        drownedUI.gameObject.SetActive(false);
        IsPlayerDrowned = false;
        IsPlayerAboveWater = false;
        IsPlayerUnderWater = false;
        drowningCollider = null;
    }

    public void OnPlayerUnderWater(bool isUnderWater, Collider c)
    {
        // A collider on the car layer only counts while the player is in the car, so an empty car
        // sinking does not drown the player.
        if (Utilities.IsMaskContainsLayer(carLayer, c.gameObject.layer) && !gameController.IsPlayerInCar)
            return;

        IsPlayerUnderWater = isUnderWater;
        UpdateDrowningState();
    }

    public void OnPlayerAboveWater(bool isAboveWater, Collider c)
    {
        if (Utilities.IsMaskContainsLayer(carLayer, c.gameObject.layer) && !gameController.IsPlayerInCar)
            return;

        IsPlayerAboveWater = isAboveWater;
        UpdateDrowningState();
    }

    void UpdateDrowningState()
    {
        // Every report resets the timer and cancels any pending drown, so the countdown starts
        // again from zero. The event fires even when the drowning state did not change.
        DrowningTimer = 0;
        StopAllCoroutines();

        if (IsPlayerDrowning)
            StartCoroutine(SetPlayerDrownedDelayed());

        if (onPlayerDrowningStateChanged != null)
            onPlayerDrowningStateChanged(IsPlayerDrowning, this);
    }

    void SetPlayerDrowned()
    {
        IsPlayerDrowned = true;
        drownedUI.Show();
        GlobalEvents.OnPlayerDrowned();
    }

    void Update()
    {
        if (!IsPlayerDrowned && IsPlayerDrowning)
            DrowningTimer += Time.deltaTime;

        // After drowning, the global audio volume drops by one unit per second of scaled time;
        // OnDisable sets it back to 1.
        if (IsPlayerDrowned)
            AudioListener.volume -= Time.deltaTime;
    }

    void OnDisable()
    {
        AudioListener.volume = 1;
    }

    IEnumerator SetPlayerDrownedDelayed()
    {
        yield return new WaitForSeconds(drowningTime);
        SetPlayerDrowned();
    }
}
