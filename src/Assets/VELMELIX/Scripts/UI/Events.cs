/*
 * String-keyed event registry that combines handlers per name.
 */
using System;
using System.Collections.Generic;

namespace GalleVex.Presentation
{
    public static class Events
    {
        private static readonly Dictionary<string, Action> subscribers = new Dictionary<string, Action>();

        public static void SubscribeEvent(string eventName, Action handler)
        {
            // A missing key leaves current null, and null + handler is just handler, so the first
            // subscription needs no special case.
            subscribers.TryGetValue(eventName, out var current);
            subscribers[eventName] = current + handler;
        }
    }
}
