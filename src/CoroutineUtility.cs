using System;
using System.Collections;
using UnityEngine;

public static class CoroutineUtility
{
    /// <summary>
    /// Runs the action after delay seconds on the owner, so the owner's StopAllCoroutines cancels it.
    /// </summary>
    public static void Do(MonoBehaviour owner, Action action, float delay)
    {
        owner.StartCoroutine(DoDelayed(action, delay));
    }

    static IEnumerator DoDelayed(Action action, float delay)
    {
        yield return new WaitForSeconds(delay);
        action();
    }
}
