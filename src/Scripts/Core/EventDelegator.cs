/*
 * Static registry that keeps one multicast Action per GameFlow value, so code can subscribe,
 * unsubscribe and raise each flow.
 */
using System;
using System.Collections.Generic;

namespace VELMELIX.Core
{
    public static class EventDelegator
    {
        private static readonly Dictionary<GameFlow, Action> events = new Dictionary<GameFlow, Action>();

        public static void RegisterEvent(GameFlow flow, Action action)
        {
            // A missing key leaves current null, and null plus an action is just that action, so
            // the first registration needs no setup.
            events.TryGetValue(flow, out var current);
            events[flow] = current + action;
        }

        public static void UnRegisterEvent(GameFlow flow, Action action)
        {
            events.TryGetValue(flow, out var current);
            // Removing the last handler stores null for the key, and InvokeEvent then skips it
            // through ?.
            events[flow] = current - action;
        }

        public static void InvokeEvent(GameFlow flow)
        {
            if (events.TryGetValue(flow, out var action)) action?.Invoke();
        }
    }
}
