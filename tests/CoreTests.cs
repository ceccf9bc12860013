/*
 * Checks two shared pieces: the trigger component that forwards enter, stay and exit events, and a
 * GlobalEvents raiser with and without a subscriber.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class CoreTests : SceneTest
{
    [Fact]
    public void ColliderTriggerForwardsEnterStayExitAndLogsOnlyWhenAsked()
    {
        var trigger = Get<DrowningTrigger>("underwater");
        var seen = new List<string>();
        trigger.onTriggerEnter += c => seen.Add("enter " + c.name);
        trigger.onTriggerStay += c => seen.Add("stay " + c.name);
        trigger.onTriggerExit += c => seen.Add("exit " + c.name);
        var log = new StringWriter();
        var stdout = Console.Out;
        // Console output is captured to check the log, and the finally block restores it even when
        // a step throws.
        Console.SetOut(log);
        try
        {
            Run("in underwater player", Frame, "out underwater player");
            trigger.logCollisions = true;
            Run("in underwater player");
        }
        finally
        {
            Console.SetOut(stdout);
        }
        // Logging is off for the first pass, so only the second enter writes a line.
        Assert.Equal(new[] { "enter player", "stay player", "exit player", "enter player" }, seen);
        Assert.Equal("[underwater] OnTriggerEnter( player )", log.ToString().Trim());
    }

    [Fact]
    public void GlobalEventsRaiserReachesItsSubscriberAndDoesNothingWithoutOne()
    {
        // The event is raised first with no subscriber, which must not throw.
        GlobalEvents.OnCivilianDead(Find("player"), null);
        GameObject dead = null;
        GlobalEvents.GlobalDelegate<GameObject, GameObject> handler = (civilian, attacker) => dead = civilian;
        GlobalEvents.onCivilianDead += handler;
        GlobalEvents.OnCivilianDead(Find("player"), null);
        GlobalEvents.onCivilianDead -= handler;
        Assert.Equal(Find("player"), dead);
    }
}
