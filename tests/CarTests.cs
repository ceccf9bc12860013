/*
 * Checks the car side of scene 0: starting on foot, entering and leaving the car, restart, the
 * dashboard controls, settings, scene switching and the load zones. Each test feeds text commands
 * to Run and reads the results by object name through Find and Get. Frame is one step of 0.015625
 * s, that is 1/64 s, which is enough for anything deferred to the next frame, such as asynchronous
 * scene loads and the restart.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class CarTests : SceneTest
{
    [Fact]
    public void StartsOnFootBesideTheCar()
    {
        var player = Find("player").transform;
        Assert.Equal(new Vector3(-1, 0, 10), player.position);
        Assert.Equal(300, player.rotation.eulerAngles.y, 3);
        Assert.True(Find("fps_canvas").activeSelf);
        Assert.False(Find("car_canvas").activeSelf || Find("car_camera").activeSelf);
        Assert.Equal(player, Get<InteractiveMap>("map").target);
        Assert.True(Get<CarMapProjectable>("car").IsProjecting);
        // One second later, the car is expected to have stopped projecting itself onto the map.
        Run("wait 1");
        Assert.False(Get<CarMapProjectable>("car").IsProjecting);
    }

    [Fact]
    public void EntersOnceAndExitsAtTheExitPoint()
    {
        // Entering twice checks that a repeated enter event still leaves one consistent seated
        // state.
        Run(EnterCar, EnterCar);
        Assert.False(Find("player").activeSelf);
        Assert.True(Get<RCC_EnterExitCar>("car").isPlayerIn);
        Assert.True(Find("car_canvas").activeSelf && !Find("fps_canvas").activeSelf);
        Assert.Equal(Find("car").transform, Get<InteractiveMap>("map").target);
        Assert.Equal(Get<Gasoline>("car"), Get<GasolineUI>("gasoline_ui").gasoline);
        Assert.True(GameState.IsPlayerInCar);
        Assert.Equal("sedan", GameState.DefaultCar);

        Run("call GlobalEvents OnPlayerInCarStateChanged false car");
        Assert.True(Find("player").activeSelf && Find("fps_canvas").activeSelf);
        // The player comes out at the exit point, (-2,0,10), one unit from the starting spot at
        // (-1,0,10).
        Assert.Equal(new Vector3(-2, 0, 10), Find("player").transform.position);
        Assert.False(GameState.IsPlayerInCar);
    }

    [Fact]
    public void RestartResumesInTheCar()
    {
        Run(EnterCar, "call GlobalEvents OnRestartPressed");
        var before = Find("car");
        // The restart takes effect on the next frame, so the car found before it is a different
        // object from the one found after.
        Run(Frame);
        Assert.NotEqual(before, Find("car"));
        Assert.True(Get<RCC_EnterExitCar>("car").isPlayerIn);
        Assert.False(Find("player").activeSelf);
        Assert.True(Find("car_camera").activeSelf && Find("car_canvas").activeSelf);
    }

    [Fact]
    public void CarControlsSetLightsIndicatorsAndHorn()
    {
        var car = Get<RCC_CarControllerV3>("car");
        Run("call game OnLeftBlinkerEnabled true");
        Assert.Equal(RCC_CarControllerV3.IndicatorsOn.Left, car.indicatorsOn);
        Run("call game OnRightBlinkerEnabled true");
        Assert.Equal(RCC_CarControllerV3.IndicatorsOn.Right, car.indicatorsOn);
        Run("call game OnEmergencyEnabled true");
        Assert.Equal(RCC_CarControllerV3.IndicatorsOn.All, car.indicatorsOn);
        // Turning emergency off gives Off, not the Right that was set before it.
        Run("call game OnEmergencyEnabled false", "call game OnLightsEnabled true");
        Assert.Equal(RCC_CarControllerV3.IndicatorsOn.Off, car.indicatorsOn);
        Assert.True(car.lowBeamHeadLightsOn && car.highBeamHeadLightsOn);

        RCC_CarControllerV3 honked = null;
        GlobalEvents.GlobalDelegate<RCC_CarControllerV3> handler = c => honked = c;
        GlobalEvents.onCarHorn += handler;
        Run("call game OnHornEnabled true");
        // Unsubscribing straight away keeps this handler off the static event for later tests.
        GlobalEvents.onCarHorn -= handler;
        Assert.Equal(car, honked);
        Assert.True(Get<AudioSource>("horn").isPlaying);
        Run("call game OnHornEnabled false");
        Assert.False(Get<AudioSource>("horn").isPlaying);
    }

    [Fact]
    public void SettingsTurnOffAutoReverseAndDamage()
    {
        // Both settings are written first and the call comes after, so the call is what carries
        // them into RCC_Settings and the car.
        Run("set GameSettings Instance.ManualTransmission true", "set GameSettings Instance.DamageEnabled false", "call game OnUpdateGameSettings");
        Assert.False(RCC_Settings.Instance.autoReverse);
        Assert.False(Get<RCC_CarControllerV3>("car").useDamage);
    }

    [Fact]
    public void SwitchReplacesTheScene()
    {
        Run("call GlobalEvents OnIntentToSwitchScene 1", Frame);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.NotNull(Find("town"));
        // Scene 1 replaces scene 0 rather than joining it, so the player is gone.
        Assert.Null(Find("player"));
    }

    [Fact]
    public void ZonesLoadOnceAndUnloadForTheirLayersOnly()
    {
        Run("in load_zone post", Frame);
        Assert.Null(Find("town"));
        // The zone ignores the post layer, and the player entering and then the car entering give
        // one copy of the town, not two.
        Run("in load_zone player", Frame, "out load_zone player", "in load_zone car", Frame);
        Assert.Single(Engine.LoadedObjects(), o => o.name == "town");
        Run("in unload_zone player", Frame);
        Assert.Null(Find("town"));
        Assert.NotNull(Find("player"));
    }
}
