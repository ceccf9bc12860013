/*
 * Static event hub that lets components signal game events without holding references to each
 * other. Each static method raises its matching event only when it has subscribers, since invoking
 * a null event would throw. Because the events are static, subscribers such as GameController add
 * handlers in OnEnable and remove them in OnDisable, so disabled objects are not called.
 */
using UnityEngine;

public abstract class GlobalEvents
{
    /// <summary>
    /// Three delegate shapes, taking no, one or two arguments, back every event below.
    /// </summary>
    public delegate void GlobalDelegate();
    public delegate void GlobalDelegate<T>(T arg);
    public delegate void GlobalDelegate<T, K>(T arg1, K arg2);
    /// <summary>
    /// Raised with the requested in-car state and the car's enter-exit component; GameController
    /// persists the state and enters or exits that car.
    /// </summary>
    public static event GlobalDelegate<bool, RCC_EnterExitCar> onPlayerInCarStateChanged;
    public static event GlobalDelegate<RCC_CarControllerV3> onCarHorn;
    public static event GlobalDelegate<int> onQualityLevelChanged;
    public static event GlobalDelegate<bool> onInteractiveUIVisible;
    public static event GlobalDelegate onRestartPressed;
    public static event GlobalDelegate<int> onIntentToSwitchScene;
    /// <summary>
    /// onMissionStart and onMissionEnd bracket a mission, and the end also carries a success flag.
    /// </summary>
    public static event GlobalDelegate<Mission> onMissionStart;
    public static event GlobalDelegate<Mission, bool> onMissionEnd;
    public static event GlobalDelegate<GameObject, GameObject> onCivilianDead;
    public static event GlobalDelegate<GameObject, GameObject> onTrafficCarDestroyed;
    public static event GlobalDelegate onWatchedRefuelReward;
    public static event GlobalDelegate onRefuelCarInGasStation;
    /// <summary>
    /// The arrest event carries its reason as text.
    /// </summary>
    public static event GlobalDelegate<string> onPlayerArrested;
    public static event GlobalDelegate onPlayerDrowned;
    public static event GlobalDelegate<CarState> onCarBought;
    public static event GlobalDelegate<CarState> onWatchedSpeedUpDeliveryReward;
    public static event GlobalDelegate<WorldPickupItem> onWorldItemPickedUp;
    /// <summary>
    /// Chat events pass the message text together with the sender's PhotonPlayerHolder.
    /// </summary>
    public static event GlobalDelegate<string, PhotonPlayerHolder> onChatMessageSent;
    public static event GlobalDelegate<TimedBonusStage, int> onDailyBonusEarned;
    public static void OnPlayerInCarStateChanged(bool playerInCar, RCC_EnterExitCar car)
    {
        if (onPlayerInCarStateChanged != null)
            onPlayerInCarStateChanged(playerInCar, car);
    }
    /// <summary>
    /// GameController.OnHornEnabled raises this before it plays the horn sound.
    /// </summary>
    public static void OnCarHorn(RCC_CarControllerV3 car)
    {
        if (onCarHorn != null)
            onCarHorn(car);
    }
    public static void SetInteractiveUIVisible(bool value)
    {
        if (onInteractiveUIVisible != null)
            onInteractiveUIVisible(value);
    }
    /// <summary>
    /// GameController answers this by reloading the active scene.
    /// </summary>
    public static void OnRestartPressed()
    {
        if (onRestartPressed != null)
            onRestartPressed();
    }
    /// <summary>
    /// The argument is a build index, which GameController loads in Single mode.
    /// </summary>
    public static void OnIntentToSwitchScene(int scene)
    {
        if (onIntentToSwitchScene != null)
            onIntentToSwitchScene(scene);
    }
    public static void OnMissionStart(Mission mission)
    {
        if (onMissionStart != null)
            onMissionStart(mission);
    }
    public static void OnMissionEnd(Mission mission, bool success)
    {
        if (onMissionEnd != null)
            onMissionEnd(mission, success);
    }
    public static void OnQualityLevelChanged(int level)
    {
        if (onQualityLevelChanged != null)
            onQualityLevelChanged(level);
    }
    /// <summary>
    /// Arguments arrive in the order victim object, then attacker object, and handlers must follow
    /// that order.
    /// </summary>
    public static void OnCivilianDead(GameObject civilian, GameObject attacker)
    {
        if (onCivilianDead != null)
            onCivilianDead(civilian, attacker);
    }
    public static void OnTrafficCarDestroyed(GameObject car, GameObject attacker)
    {
        if (onTrafficCarDestroyed != null)
            onTrafficCarDestroyed(car, attacker);
    }
    public static void OnWatchedRefuelReward()
    {
        if (onWatchedRefuelReward != null)
            onWatchedRefuelReward();
    }
    public static void OnRefuelCarInGasStation()
    {
        if (onRefuelCarInGasStation != null)
            onRefuelCarInGasStation();
    }
    public static void OnPlayerArrested(string reason)
    {
        if (onPlayerArrested != null)
            onPlayerArrested(reason);
    }
    /// <summary>
    /// Raised by DrowningController once its drowning wait has run out.
    /// </summary>
    public static void OnPlayerDrowned()
    {
        if (onPlayerDrowned != null)
            onPlayerDrowned();
    }
    public static void OnCarBought(CarState car)
    {
        if (onCarBought != null)
            onCarBought(car);
    }
    public static void OnWatchedSpeedUpDeliveryReward(CarState car)
    {
        if (onWatchedSpeedUpDeliveryReward != null)
            onWatchedSpeedUpDeliveryReward(car);
    }
    public static void OnWorldItemPickedUp(WorldPickupItem item)
    {
        if (onWorldItemPickedUp != null)
            onWorldItemPickedUp(item);
    }
    public static void OnChatMessageSent(string message, PhotonPlayerHolder player)
    {
        if (onChatMessageSent != null)
            onChatMessageSent(message, player);
    }
    /// <summary>
    /// Carries the bonus stage that was earned together with its day number.
    /// </summary>
    public static void OnDailyBonusEarned(TimedBonusStage stage, int day)
    {
        if (onDailyBonusEarned != null)
            onDailyBonusEarned(stage, day);
    }
}
