/*
 * Checks the taxi mission: passengers waiting at the points, starting with the horn inside the
 * start trigger, arrival and payment, the not-enough-seats popup, and reset on disable.
 * Passengers() gathers every loaded MissionHuman whose name begins with passenger.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TaxiTests : SceneTest
{
    TaxiMission taxi { get { return Get<TaxiMission>("taxi"); } }

    MissionHuman[] Passengers() { return Engine.LoadedObjects().Select(o => o.GetComponent<MissionHuman>()).Where(h => h && h.name.StartsWith("passenger")).ToArray(); }

    [Fact]
    public void PassengersWaitAtThePoints()
    {
        var points = Get<Points>("taxi_points").points;
        Assert.Equal(points.Select(p => p.position), Passengers().Select(h => h.transform.position));
    }

    [Fact]
    public void HornInTheStartTriggerStartsAndSeatsThePassengersThenArrivalPays()
    {
        Run(EnterCar, "in taxi_start car");
        Assert.True(Find("mission_ui").activeSelf);
        Assert.Equal("500", Text("reward"));
        Run("call game OnHornEnabled true", "wait 4");
        Assert.True(taxi.Started);
        // Four seconds after the horn, both passengers have reached animator stage 2 and sit under
        // seat1 and seat2.
        Assert.All(Passengers(), h => Assert.Equal(2, h.GetComponent<Animator>().GetInteger("stage")));
        Assert.Equal(new[] { "seat1", "seat2" }, Passengers().Select(h => h.transform.parent.name).OrderBy(n => n));
        Assert.True(Get<SitPlace>("seat1").Occupied && Get<SitPlace>("seat2").Occupied);
        Assert.Equal("taxi_end: taxi_destination", string.Join(";", taxi.Targets));

        int money = Money;
        // Entering taxi_end with the passengers aboard pays the 500 reward and clears the targets.
        Run("in taxi_end car");
        Assert.True(taxi.Finished);
        Assert.Equal(money + 500, Money);
        Assert.Equal("500", Text("final_reward"));
        Assert.Empty(taxi.Targets);

        // Disabling and then enabling resets the mission and shows both passengers again.
        taxi.enabled = false;
        taxi.enabled = true;
        Assert.False(taxi.Started || taxi.Finished);
        Assert.Equal(2, Passengers().Count(h => h.gameObject.activeInHierarchy));
    }

    [Fact]
    public void TooFewSeatsShowsThePopupAndHornOutsideDoesNothing()
    {
        // The horn outside taxi_start neither starts the mission nor shows the popup.
        Run(EnterCar, "call game OnHornEnabled true");
        Assert.False(taxi.Started || Find("popup_panel").activeSelf);
        var points = Get<Points>("taxi_points").points;
        // Repeating the first two points makes four passengers for the car's two seats.
        points.Add(points[0]);
        points.Add(points[1]);
        Run("in taxi_start car", "call game OnHornEnabled true", "wait 0.3");
        Assert.False(taxi.Started);
        Assert.True(Find("popup_panel").activeSelf);
        Assert.Equal("Taxi", Text("popup_title"));
        Assert.Equal("Not enough seats in the car for all passengers", Text("popup_message"));
        // The popup hides within 8 seconds.
        Run("wait 8");
        Assert.False(Find("popup_panel").activeSelf);
    }

    [Fact]
    public void DisablingHidesPassengersAndFreesTheirSeats()
    {
        Run(EnterCar, "in taxi_start car", "call game OnHornEnabled true", "wait 4");
        // Disabling mid-mission hides the passengers and frees both seats.
        taxi.enabled = false;
        Assert.All(Passengers(), h => Assert.False(h.gameObject.activeInHierarchy));
        Assert.False(Get<SitPlace>("seat1").Occupied || Get<SitPlace>("seat2").Occupied);
    }
}
