/*
 * Switches the player between walking and driving CurrentCar. Awake and OnEnable cache the scene's
 * camera, player, canvases and maps and subscribe to GlobalEvents. Start places the player in or
 * beside the car according to the persisted GameState.IsPlayerInCar. Later enter and exit requests
 * arrive through onPlayerInCarStateChanged, and the UI methods drive the car's lights, indicators
 * and horn.
 */
using UnityEngine;

public class GameController : MonoBehaviour
{
    public RCC_Camera carCamera { get; internal set; }
    public CharacterMotor player { get; internal set; }
    public FPSInputController fpsInput { get; internal set; }

    public FPSCanvas fpsCanvas { get; private set; }
    public CarCanvas carCanvas { get; private set; }
    public GasolineUI gasolineUI { get; private set; }
    public GameSettings gameSettings { get; private set; }

    public CarManager.Car CurrentCar;
    public bool IsPlayerInCar { get; private set; }

    Horn carHorn;

    public InteractiveMap[] maps = new InteractiveMap[0];

    void Awake()
    {
        RCC_Settings.Instance.controllerType = RCC_Settings.ControllerType.Mobile;

        // An empty maps array in the inspector means every InteractiveMap found in the scene is
        // used.
        if (maps.Length == 0)
            maps = FindObjectsOfType<InteractiveMap>();

        IsPlayerInCar = GameState.IsPlayerInCar;
    }

    /// <summary>
    /// Unity calls Awake, then OnEnable, then Start, so the references found in OnEnable are ready
    /// here.
    /// </summary>
    void Start()
    {
        if (GameState.IsPlayerInCar)
        {
            CurrentCar.enterExit.Enter(player.gameObject);
        }
        else
        {
            // On foot, the player stands at the car's get-out point, turned 30 degrees about the
            // vertical axis from that point and moved one unit back along its forward direction.
            player.transform.position = CurrentCar.enterExit.getOutPosition.position;
            player.transform.rotation = Quaternion.Euler(CurrentCar.enterExit.getOutPosition.rotation.eulerAngles + new Vector3(0, 30));
            player.transform.position -= CurrentCar.enterExit.getOutPosition.rotation * Vector3.forward;
        }

        foreach (var map in maps)
            map.target = IsPlayerInCar ? CurrentCar.controller.transform : fpsInput.FPSmotor.FPSmain;

        // The horn of the car the game starts with, so the horn works before any enter request.
        carHorn = CurrentCar.controller.GetComponentInChildren<Horn>();

        // Invoke calls StopProjection by name after one second.
        CurrentCar.controller.GetComponent<CarMapProjectable>().Invoke("StopProjection", 1);
        carCamera.gameObject.SetActive(IsPlayerInCar);
        player.gameObject.SetActive(!IsPlayerInCar);
        fpsCanvas.gameObject.SetActive(!IsPlayerInCar);
        carCanvas.gameObject.SetActive(IsPlayerInCar);
    }

    void OnEnable()
    {
        carCamera = FindObjectOfType<RCC_Camera>();
        player = FindObjectOfType<CharacterMotor>();
        fpsInput = FindObjectOfType<FPSInputController>();
        fpsCanvas = FindObjectOfType<FPSCanvas>();
        carCanvas = FindObjectOfType<CarCanvas>();
        gasolineUI = FindObjectOfType<GasolineUI>();
        gameSettings = GameSettings.Instance;

        GlobalEvents.onCarHorn += GlobalEvents_onCarHorn;
        GlobalEvents.onPlayerInCarStateChanged += GlobalEvents_onPlayerInCarStateChanged;
        GlobalEvents.onRestartPressed += GlobalEvents_onRestartPressed;
        GlobalEvents.onIntentToSwitchScene += GlobalEvents_onIntentToSwitchScene;
    }

    void OnDisable()
    {
        GlobalEvents.onCarHorn -= GlobalEvents_onCarHorn;
        GlobalEvents.onPlayerInCarStateChanged -= GlobalEvents_onPlayerInCarStateChanged;
        GlobalEvents.onRestartPressed -= GlobalEvents_onRestartPressed;
        GlobalEvents.onIntentToSwitchScene -= GlobalEvents_onIntentToSwitchScene;
    }

    public void OnUpdateGameSettings()
    {
        // Automatic reverse is on exactly when manual transmission is off.
        RCC_Settings.Instance.autoReverse = !gameSettings.ManualTransmission;

        // Damage is set on each car controller that FindObjectsOfType returns, which covers active
        // cars only.
        foreach (var car in FindObjectsOfType<RCC_CarControllerV3>())
            car.useDamage = gameSettings.DamageEnabled;
    }

    void GlobalEvents_onRestartPressed()
    {
        // Restart reloads the active scene by its build index in Single mode, which replaces every
        // loaded scene.
        RALNEDEX.SceneLoader.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex, true, true, UnityEngine.SceneManagement.LoadSceneMode.Single);
    }

    void GlobalEvents_onIntentToSwitchScene(int arg)
    {
        RALNEDEX.SceneLoader.LoadScene(arg, true, true, UnityEngine.SceneManagement.LoadSceneMode.Single);
    }

    #region PLAYER_CAR_ENTER_EXIT

    void GlobalEvents_onPlayerInCarStateChanged(bool arg, RCC_EnterExitCar car)
    {
        // The flag is persisted first, so that after a reload Start restores whether the player
        // was in a car.
        GameState.IsPlayerInCar = arg;

        // The player enters only when the car does not already report them inside, and exits only
        // when it does, so repeated requests change nothing.
        if (arg && !car.isPlayerIn)
        {
            car.Enter(player.gameObject);

            gasolineUI.gasoline = car.GetComponentInParent<Gasoline>();

            CurrentCar = new CarManager.Car(car.gameObject);

            var holder = car.GetComponent<CarStateHolder>();
            if (holder && holder.state != null)
            {
                // When the car has a CarStateHolder with a state, that state's id becomes the
                // stored default car.
                GameState.DefaultCar = holder.state.id;
            }
        }
        else if (!arg && car.isPlayerIn)
        {
            car.Exit();
        }

        fpsCanvas.gameObject.SetActive(!car.isPlayerIn || !arg);
        carCanvas.gameObject.SetActive(car.isPlayerIn && arg);

        foreach (var map in maps)
            map.target = car.isPlayerIn ? car.transform : fpsInput.FPSmotor.FPSmain;

        // CurrentCar keeps the last entered car after an exit, so the horn reference stays on that
        // car.
        carHorn = CurrentCar != null ? CurrentCar.controller.GetComponentInChildren<Horn>() : null;
        IsPlayerInCar = arg;
    }

    #endregion

    void GlobalEvents_onCarHorn(RCC_CarControllerV3 car)
    {
    }

    /// <summary>
    /// The three indicator methods share one field, so turning any of them off sets Off. For
    /// example, turning emergency on and then left off leaves no indicators lit.
    /// </summary>
    public void OnRightBlinkerEnabled(bool enabled)
    {
        CurrentCar.controller.indicatorsOn = enabled ? RCC_CarControllerV3.IndicatorsOn.Right : RCC_CarControllerV3.IndicatorsOn.Off;
    }

    public void OnLeftBlinkerEnabled(bool enabled)
    {
        CurrentCar.controller.indicatorsOn = enabled ? RCC_CarControllerV3.IndicatorsOn.Left : RCC_CarControllerV3.IndicatorsOn.Off;
    }

    public void OnLightsEnabled(bool enabled)
    {
        CurrentCar.controller.highBeamHeadLightsOn = CurrentCar.controller.lowBeamHeadLightsOn = enabled;
    }

    public void OnEmergencyEnabled(bool enabled)
    {
        CurrentCar.controller.indicatorsOn = enabled ? RCC_CarControllerV3.IndicatorsOn.All : RCC_CarControllerV3.IndicatorsOn.Off;
    }

    public void OnHornEnabled(bool enabled)
    {
        if (carHorn)
        {
            if (enabled)
            {
                // The horn event is raised before the sound starts; releasing the horn only stops
                // the sound.
                GlobalEvents.OnCarHorn(CurrentCar.controller);
                carHorn.Play();
            }
            else
                carHorn.Stop();
        }
    }
}
