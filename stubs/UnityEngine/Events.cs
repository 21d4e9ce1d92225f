// Stand-in for Unity: UnityEvent and UnityAction, invoked in place.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract class UnityEventBase
    {
        public abstract void RemoveAllListeners();
    }

    public class UnityEvent : UnityEventBase
    {
        private readonly List<UnityAction> _calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => _calls.Add(call);

        public void RemoveListener(UnityAction call) => _calls.Remove(call);

        public override void RemoveAllListeners() => _calls.Clear();

        public void Invoke()
        {
            foreach (var call in _calls.ToArray()) call();
        }
    }
}

namespace UnityEngine.Assertions
{
    public static class Assert
    {
        /// <summary>
        /// This check is always compiled and logs an error, unlike Unity, whose assertions exist
        /// only under UNITY_ASSERTIONS.
        /// </summary>
        public static void IsNotNull<T>(T value, string message) where T : class
        {
            if (value == null || value is Object o && !o) Debug.LogError("Assertion failure. Value was Null. " + message);
        }
    }
}
