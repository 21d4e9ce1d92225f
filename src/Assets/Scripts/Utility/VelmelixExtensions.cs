/*
 * Small helpers for vectors, colors, Unity object checks, array searches and coroutines.
 */
using System;
using System.Collections;
using UnityEngine;
using Object = UnityEngine.Object;

namespace VELMELIX.Utility
{
    public static class VelmelixExtensions
    {
        public static Vector3 ChangeY(this Vector3 v, float y) => new Vector3(v.x, y, v.z);

        public static Vector4 ColorGain(this Color c) => new Vector4(c.r, c.g, c.b, c.a);

        /// <summary>
        /// Uses Unity's overloaded inequality, so a destroyed object also reports false.
        /// </summary>
        public static bool Exists(this Object o) => o != null;

        /// <summary>
        /// Returns default(T) when nothing matches; FindSpecificIndex returns -1 instead.
        /// </summary>
        public static T FindSpecific<T>(this T[] array, Func<T, bool> match) => Array.Find(array, t => match(t));

        public static int FindSpecificIndex<T>(this T[] array, Func<T, bool> match) => Array.FindIndex(array, t => match(t));

        /// <summary>
        /// Assigns target to current immediately.
        /// </summary>
        public static void LerpColor(this MonoBehaviour owner, ref Color current, Color target, float duration)
        {
            current = target;
        }

        /// <summary>
        /// Waits about seconds' worth of fixed steps; at a 0.02 fixed step, 1 second is roughly 50
        /// yields. Must be run with StartCoroutine.
        /// </summary>
        public static IEnumerator WaitForFixedUpdates(this MonoBehaviour owner, float seconds)
        {
            for (var t = 0f; t < seconds; t += Time.fixedDeltaTime)
                yield return new WaitForFixedUpdate();
        }
    }
}
