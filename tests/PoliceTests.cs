/*
 * Checks the police post: what it spawns, the panel shown on approach, the stop for speeding,
 * paying, surrendering and hitting the policeman. The constructor records each arrest reason in
 * arrested and starts every test with the player in the car inside the post's outer trigger.
 */
using UnityEngine;
using Xunit;

public class PoliceTests : SceneTest
{
    string arrested;

    public PoliceTests()
    {
        GlobalEvents.onPlayerArrested += reason => arrested = reason;
        Run(EnterCar, "in post car");
    }

    [Fact]
    public void PostSpawnsItsCarAndPoliceman()
    {
        Assert.Equal(Find("car_spawn").transform, Find("police_car(Clone)").transform.parent);
        Assert.Equal(Find("post").transform.position + new Vector3(3, 0, 0), Find("policeman(Clone)").transform.position);
        // The stage is 0 here, becomes 1 after a stop, and goes back to 0 after paying.
        Assert.Equal(0, Stage("policeman(Clone)"));
        Assert.True(Get<AudioSource>("police_horn").loop);
    }

    [Fact]
    public void ApproachShowsLimitFineAndSpeedColour()
    {
        Assert.True(Find("police_panel").activeSelf);
        Assert.Equal("90", Text("speed_limit"));
        Assert.Equal("100", Text("price"));
        // 20 m/s is 72 km/h, which is under the shown limit of 90 and gives the colour checked
        // below; 30 m/s, 108 km/h, turns the warning on.
        Run("set car velocity 0,0,20", Frame);
        Assert.Equal("RGBA(0.800, 0.200, 0.000, 1.000)", Get<UnityEngine.UI.Image>("police_panel").color.ToString());
        Assert.False(Get<UnityEngine.UI.Text>("speed_warning").enabled);
        Run("set car velocity 0,0,30", Frame);
        Assert.True(Get<UnityEngine.UI.Text>("speed_warning").enabled);
        Run("out post car");
        Assert.False(Find("police_panel").activeSelf || Find("stop_panel").activeSelf);
    }

    [Fact]
    public void SpeedingInTheInnerZoneStopsTheCar()
    {
        // In the inner zone, 20 m/s (72 km/h) passes, while 33.4 m/s (about 120 km/h) gets the car
        // stopped.
        Run("set car velocity 0,0,20", "in post_zone car", Frame);
        Assert.Null(arrested);
        Run("set car velocity 0,0,33.4", Frame);
        Assert.Equal(PolicePost.SPEED_LIMIT_REACHED, arrested);
        Assert.True(Find("stop_panel").activeSelf);
        Assert.Equal("Speed limit exceeded", Text("reason"));
        Assert.Equal("100", Text("price"));
        Assert.Equal(1, Stage("policeman(Clone)"));
        Assert.True(Get<AudioSource>("police_horn").isPlaying);
        Run(Frame);
        // One frame after the stop the car reads under 118 km/h, so it is being slowed.
        Assert.True(Get<RCC_CarControllerV3>("car").speed < 118);
    }

    [Fact]
    public void PayingReleasesTheCarOnlyWithEnoughMoney()
    {
        Run("set car velocity 0,0,34", "in post_zone car", Frame);
        // The test relies on this leaving a balance of 0, so the next steps give 99 and then
        // exactly the fine of 100.
        Get<PlayerMoney>("money").GetMoney(Money);
        Run("call money AddMoney 99", "call police_ui OnPayButtonPressed");
        Assert.True(Find("shop_screen").activeSelf && Find("stop_panel").activeSelf);
        Run("call money AddMoney 1", "call police_ui OnPayButtonPressed");
        Assert.Equal(0, Money);
        Assert.False(Find("stop_panel").activeSelf || Get<AudioSource>("police_horn").isPlaying);
        Assert.Equal(0, Stage("policeman(Clone)"));
        Assert.Equal(0, Get<RCC_CarControllerV3>("car").brakeInput + Get<RCC_CarControllerV3>("car").handbrakeInput);
    }

    [Fact]
    public void SurrenderRestartsAndKeepsTheMoney()
    {
        int money = Money;
        var post = Find("post");
        Run("set car velocity 0,0,34", "in post_zone car", Frame, "call police_ui OnSurrenderButtonPressed", Frame);
        // Surrendering restarts the scene, so a new post object appears, yet the money is
        // unchanged.
        Assert.NotEqual(post, Find("post"));
        Assert.Equal(money, Money);
    }

    [Fact]
    public void HittingThePolicemanArrestsAndCostsTheLargerFine()
    {
        // Hitting the policeman sets a fine of 500, so 500 is added first to cover it.
        Run("call money AddMoney 500", "call policeman(Clone) Hit pistol player");
        Assert.Equal(PolicePost.POLICEMAN_HIT, arrested);
        Assert.Equal("You hit a police officer", Text("reason"));
        Assert.Equal("500", Text("price"));
        int money = Money;
        Run("call police_ui OnPayButtonPressed");
        Assert.Equal(money - 500, Money);
    }

    [Fact]
    public void PostWithoutPoliceCarArrestsTheSameWay()
    {
        // A post built from scratch with no police car: only a collider, the car-layer mask, its
        // own transform as the policeman spawn and the scene post's policeman prefabs.
        var prefab = Engine.Prefab("bare_post");
        prefab.AddComponent<BoxCollider>();
        var post = prefab.AddComponent<PolicePost>();
        post.mask = 1 << GameScenes.CarLayer;
        post.policemanSpawn = prefab.transform;
        post.policemans = Get<PolicePost>("post").policemans;
        var bare = Object.Instantiate(prefab);
        // Leaving the scene's post first means only the bare post can raise the stop.
        Run("out post car", "in bare_post(Clone) car");
        bare.GetComponentInChildren<Policeman>().Hit(null, Find("player"));
        Assert.Equal(PolicePost.POLICEMAN_HIT, arrested);
        Assert.True(Find("stop_panel").activeSelf);
    }
}
