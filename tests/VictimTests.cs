/*
 * Scene tests for the rescue mission, where the player either kills a bandit and drives the victim
 * to the airport or kills the victim and sells the body to the huckster. Each test starts from the
 * constructor's shared setup. The tests then check which people can be hit, which markers are
 * shown, the seating, the target list, the payouts and how a disable/enable cycle resets the
 * mission.
 */
using UnityEngine;
using Xunit;

public class VictimTests : SceneTest
{
    VictimMission rescue { get { return Get<VictimMission>("rescue"); } }

    /// <summary>
    /// This runs before every test: the player enters the car and shoots the victim before the
    /// mission starts, which the first test shows leaves the victim alive.
    /// </summary>
    public VictimTests()
    {
        Run(EnterCar, "call victim Hit pistol player");
    }

    [Fact]
    public void NobodyCanBeHitBeforeTheStart()
    {
        Assert.False(Get<MissionHuman>("victim").IsDead || Get<MissionHuman>("bandit1").hittable);
        Assert.False(Find("victim_marker").activeSelf || Find("bandit1_marker").activeSelf);
        Run("call rescue StartMission");
        Assert.True(Get<MissionHuman>("victim").hittable && Get<MissionHuman>("bandit1").hittable);
        Assert.True(Find("victim_marker").activeSelf && Find("bandit1_marker").activeSelf);
    }

    [Fact]
    public void KillingABanditRescuesTheVictimToTheAirport()
    {
        // After the bandit is killed, the test waits 0.2 seconds before checking the other
        // bandit's stage and facing.
        Run("call rescue StartMission", "call bandit1 Hit pistol player", "wait 0.2");
        Assert.Equal(3, Stage("bandit2"));
        var euler = Find("bandit2").transform.rotation.eulerAngles;
        // Zero pitch and roll keep the bandit upright, and only the yaw is checked to be past 180
        // degrees.
        Assert.True(euler.x == 0 && euler.z == 0 && euler.y > 180);
        Assert.False(Get<MissionHuman>("victim").hittable);
        Assert.True(Find("airport").activeSelf);
        // Seven seconds lets the victim board, and the victim takes seat1, the first free seat.
        Run("wait 7");
        Assert.Equal(Find("seat1").transform, Find("victim").transform.parent);
        Assert.True(Get<SitPlace>("seat1").Occupied);
        Assert.Equal("airport: victim_destination", string.Join(";", rescue.Targets));
        int money = Money;
        Run("in airport car");
        Assert.Equal(money + 1000, Money);
        // Delivery pays 1000 and frees the seat again.
        Assert.False(Get<SitPlace>("seat1").Occupied);
        Run("out airport car", "set rescue enabled false", "set rescue enabled true", "call rescue StartMission");
        // After a disable/enable reset and a new start, the airport stays hidden until a bandit is
        // killed again.
        Assert.False(Find("airport").activeSelf);
    }

    [Fact]
    public void WithNoFreeSeatTheVictimRidesInTheCar()
    {
        // With all three seats taken, the victim is parented to the car itself, and the target
        // still becomes the airport.
        Run("call seat1 Occupy", "call seat2 Occupy", "call seat3 Occupy", "call rescue StartMission", "call bandit1 Hit pistol player", "wait 7");
        Assert.Equal(Find("car").transform, Find("victim").transform.parent);
        Assert.Equal("airport: victim_destination", string.Join(";", rescue.Targets));
    }

    [Fact]
    public void KillingTheVictimSidesWithTheBanditsAndTheBodyGoesToTheHuckster()
    {
        Run("call rescue StartMission", "call victim Hit pistol player");
        Assert.False(Get<MissionHuman>("bandit1").hittable);
        Assert.True(Find("victim_thumb").activeSelf);
        Assert.Equal("victim: victim_body", string.Join(";", rescue.Targets));
        // With the trunk closed, capturing the body only shows a popup, which the test reads after
        // waiting 0.3 seconds.
        Run("call rescue OnVictimCaptured", "wait 0.3");
        Assert.Equal("Open the trunk first", Text("popup_message"));
        Assert.False(Find("dead_victim").activeSelf);
        Run("call car SetTrunkOpened true", "call rescue OnVictimCaptured");
        Assert.Equal(Find("trunk").transform, Find("dead_victim").transform.parent);
        Assert.Equal("huckster: victim_destination", string.Join(";", rescue.Targets));
        int money = Money;
        Run("in huckster car");
        Assert.Equal(money + 500, Money);
        // Selling the body pays 500 and moves the body back under the mission object.
        Assert.Equal(rescue.transform, Find("dead_victim").transform.parent);
    }

    [Fact]
    public void FailingPaysTheChosenSideOnly()
    {
        int money = Money;
        // Failing before either side is chosen pays nothing, while failing after killing the
        // victim pays the bandits' 500.
        Run("call rescue StartMission", "call rescue EndMission false");
        Assert.Equal(money, Money);
        Run("set rescue enabled false", "set rescue enabled true", "call rescue StartMission", "call victim Hit pistol player", "call rescue EndMission false");
        Assert.Equal(money + 500, Money);
    }
}
