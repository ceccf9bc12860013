/*
 * Scene tests for the haul mission: each test feeds command strings to Run, then checks named
 * scene objects for the trailer's physics state, the hitch button, the current target list, the
 * timer and the payout. The tests cover the lifecycle from waiting to starting, hitching,
 * delivery, timeout and disabling.
 */
using UnityEngine;
using Xunit;

public class TrailerTests : SceneTest
{
    TrailerTransportation haul { get { return Get<TrailerTransportation>("haul"); } }

    [Fact]
    public void TrailerWaitsThenStartHandsOutItsThumb()
    {
        // Before the start, the trailer is frozen as kinematic but visible, and its thumb button
        // is hidden.
        Assert.True(Get<Rigidbody>("trailer").isKinematic && Find("trailer").activeSelf && !Find("trailer_thumb").activeSelf);
        Run("in haul_start car");
        Assert.Equal("1000", Text("reward"));
        Run("call haul StartMission");
        // Starting hands the trailer to physics, but the end point stays hidden until the trailer
        // is hitched.
        Assert.False(Get<Rigidbody>("trailer").isKinematic || Find("haul_end").activeSelf);
        Assert.True(Find("trailer_thumb").activeSelf);
        // Joining Targets with ';' shows that exactly one target is active, the trailer itself.
        Assert.Equal("trailer_thumb: haul_trailer", string.Join(";", haul.Targets));
    }

    [Fact]
    public void HitchingLeadsToTheEndAndDeliveryPays()
    {
        Run(EnterCar, "call haul StartMission", "call trailer_thumb OnPressed");
        Assert.True(Find("haul_end").activeSelf);
        Assert.Equal("haul_end: haul_destination", string.Join(";", haul.Targets));
        // A second press unhitches the trailer, which hides the end and points back at the
        // trailer.
        Run("call trailer_thumb OnPressed");
        Assert.False(Find("haul_end").activeSelf);
        Assert.Equal("trailer_thumb: haul_trailer", string.Join(";", haul.Targets));

        int money = Money;
        Run("call trailer_thumb OnPressed", "in haul_end car");
        Assert.True(haul.Finished);
        Assert.False(Get<Trailer>("trailer").Connection.Connected);
        // After delivery, the trailer is detached and parented back under the mission object.
        Assert.Equal(haul.transform, Find("trailer").transform.parent);
        Assert.Equal(money + 1000, Money);
        Assert.Equal("1000", Text("final_reward"));
    }

    [Fact]
    public void RunningOutOfTimeEndsWithoutPay()
    {
        bool? success = null;
        GlobalEvents.GlobalDelegate<Mission, bool> handler = (m, s) => success = s;
        GlobalEvents.onMissionEnd += handler;
        int money = Money;
        // Together the two waits total 120.1 seconds, so the time limit falls between 119 and
        // 120.1 seconds.
        Run("call haul StartMission", "wait 119");
        Assert.False(haul.Finished);
        Run("wait 1.1");
        // The handler is unsubscribed before the asserts, so a failed check cannot leave it on the
        // static event.
        GlobalEvents.onMissionEnd -= handler;
        Assert.True(haul.Finished && success == false);
        Assert.Equal(money, Money);
    }

    [Fact]
    public void DisablingHidesTheTrailerAtItsScenePose()
    {
        Run("call haul StartMission");
        Find("trailer").transform.position = Vector3.zero;
        haul.enabled = false;
        Assert.False(Find("trailer").activeSelf);
        // Disabling the mission restores this position even though the trailer was moved to the
        // origin.
        Assert.Equal(new Vector3(-50, 0, 5), Find("trailer").transform.position);
    }
}
