/*
 * Checks systems outside driving: the drowning countdown, pause, saved state, the first-launch
 * timer, the gas pistol and the flashing blinker. Time passes through wait commands, so every
 * duration below is simulated play time.
 */
using System.Threading;
using UnityEngine;
using Xunit;

public class SystemTests : SceneTest
{
    [Fact]
    public void DrowningCountsDownThenDrowns()
    {
        bool drowned = false;
        GlobalEvents.GlobalDelegate handler = () => drowned = true;
        GlobalEvents.onPlayerDrowned += handler;
        Run("in underwater player", "wait 2");
        Assert.True(Find("drowning_panel").activeSelf);
        // After 2 of 5 seconds, the fill is 2/5 = 0.4 and 3.0 seconds remain.
        Assert.Equal(0.4f, Get<UnityEngine.UI.Image>("drowning_image").fillAmount, 3);
        Assert.Equal("3.0", Text("drowning_timer"));
        // 3.5 more seconds makes 5.5 in all, past the 5-second limit.
        Run("wait 3.5");
        GlobalEvents.onPlayerDrowned -= handler;
        Assert.True(drowned && Find("drowned_ui").activeSelf);
        Assert.True(AudioListener.volume < 1);
    }

    [Fact]
    public void SurfaceStopsTheCountdownAndTheCarCountsOnlyWithThePlayer()
    {
        Run("in underwater player", "wait 1", "in surface player");
        Assert.False(Find("drowning_panel").activeSelf);
        // Surfacing resets the countdown rather than pausing it: after 1 s under and then 2 s
        // more, 3.0 remain, the same as after a fresh 2 s.
        Run("out surface player", "wait 2");
        Assert.Equal("3.0", Text("drowning_timer"));
        // The car alone underwater starts no countdown, but with the player inside it does.
        Run("out underwater player", "in underwater car");
        Assert.False(Find("drowning_panel").activeSelf);
        Run(EnterCar, "in underwater car");
        Assert.True(Find("drowning_panel").activeSelf);
    }

    [Fact]
    public void PauseStopsTimeAndSoundUnlessOnlineAndLostFocusPauses()
    {
        bool? paused = null;
        GamePause.PauseDelegate handler = p => paused = p;
        GamePause.onGamePaused += handler;
        Run("call pause SetPause true");
        Assert.True(paused == true && Time.timeScale == 0 && AudioListener.volume == 0 && Find("pause_ui").activeSelf);
        Run("call pause SetPause false");
        GamePause.onGamePaused -= handler;
        Assert.True(paused == false && Time.timeScale == 1 && AudioListener.volume == 1 && !Find("pause_ui").activeSelf);
        // Losing focus pauses the game, unless the on-screen keyboard is open.
        Run("focus off");
        Assert.True(GamePause.Paused);
        Run("call pause SetPause false", "set TouchScreenKeyboard visible true", "focus off");
        Assert.False(GamePause.Paused);
        // Online, pausing leaves time running unless pauseInMultiplayer is set.
        Run("set PhotonNetwork connected true", "call pause SetPause true");
        Assert.Equal(1, Time.timeScale);
        Run("set pause pauseInMultiplayer true", "call pause SetPause true");
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void SavedStateRoundTripsThroughJson()
    {
        Assert.Equal("Player", GameState.Nickname);
        GameState.DefaultCar = "sedan";
        // Fields come out in the order defaultCar, nickname, charityBonus, with the float written
        // as 0.0.
        Assert.Equal("{\"defaultCar\":\"sedan\",\"nickname\":\"Player\",\"charityBonus\":0.0}", GameState.Serialize());
        GameState.Deserialize("{\"defaultCar\":\"van\",\"nickname\":\"Ann\",\"charityBonus\":2.5}").Save();
        Assert.True(GameState.DefaultCar == "van" && GameState.Nickname == "Ann" && GameState.CharityBonus == 2.5f);
    }

    [Fact]
    public void FirstLaunchDateStaysWhileTimeSinceGrows()
    {
        long first = GameTimer.FirstLaunchDate, since = GameTimer.TimeSinceFirstLaunch;
        // Sleeping 2 ms makes the growth in time since first launch measurable, and the reload
        // must not change the first date.
        Thread.Sleep(2);
        GameScenes.Load();
        Assert.Equal(first, GameTimer.FirstLaunchDate);
        Assert.True(GameTimer.TimeSinceFirstLaunch > since);
    }

    [Fact]
    public void GasPistolIsFreedWhenTappedAndHidesLater()
    {
        Assert.True(Get<Rigidbody>("gas_pistol").isKinematic && Find("gas_thumb").activeSelf);
        Assert.False(Get<Collider>("gas_pistol").enabled || Get<Collider>("rope_link2").enabled);
        Run("call gas_pistol Interact");
        Assert.False(Get<Rigidbody>("gas_pistol").isKinematic || Find("gas_thumb").activeSelf);
        Assert.True(Get<Collider>("gas_pistol").enabled && Get<Collider>("rope_link2").enabled);
        // Hiding is expected between 3.7 and 6.3 seconds after the call.
        Run("call gas_pistol Hide", "wait 3.7");
        Assert.True(Find("gas_pistol").activeSelf);
        Run("wait 2.6");
        Assert.False(Find("gas_pistol").activeSelf);
    }

    [Fact]
    public void ResetOrDisablingCancelsThePendingHide()
    {
        // Reset, or disabling and enabling the component, must cancel a pending hide, so after 7 s
        // the pistol is still shown.
        Run("call gas_pistol Hide", "call gas_pistol Reset", "wait 7");
        Assert.True(Find("gas_pistol").activeSelf);
        Run("call gas_pistol Hide");
        Get<GasPistol>("gas_pistol").enabled = false;
        Get<GasPistol>("gas_pistol").enabled = true;
        Run("wait 7");
        Assert.True(Find("gas_pistol").activeSelf);
    }

    [Fact]
    public void BlinkerLightsOneFlareAtATime()
    {
        Assert.True(Find("flare_red").activeSelf && !Find("flare_blue").activeSelf);
        // After 0.5 s, the lit flare switches from red to blue.
        Run("wait 0.5");
        Assert.True(!Find("flare_red").activeSelf && Find("flare_blue").activeSelf);
        Run("set blinker enabled false");
        Assert.False(Find("flare_red").activeSelf || Find("flare_blue").activeSelf);
    }
}
