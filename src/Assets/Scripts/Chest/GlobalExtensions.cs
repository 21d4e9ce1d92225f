/*
 * Runs an action after a delay in scaled seconds, through a coroutine that belongs to the given
 * MonoBehaviour.
 */
using System;
using System.Collections;
using UnityEngine;

public static class GlobalExtensions
{
    public static void StartDelayedAction(this MonoBehaviour owner, float delay, Action action)
    {
        owner.StartCoroutine(DelayedAction(delay, action));
    }

    private static IEnumerator DelayedAction(float delay, Action action)
    {
        // If the owner's GameObject is deactivated or destroyed before the delay ends, the
        // coroutine stops and the action never runs.
        yield return new WaitForSeconds(delay);
        action();
    }
}
