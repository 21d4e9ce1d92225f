/*
 * Static event hub: BonusChainSuccess starts each subscriber's returned coroutine on the
 * MonoBehaviour that owns the handler, passing waitTime.
 */
using System;
using System.Collections;
using UnityEngine;

namespace SuperPupSystems.Helper
{
    public static class CollectItemHelper
    {
        public static event Func<float, IEnumerator> OnBonusChainSuccess;

        public static void BonusChainSuccess(float waitTime = 0)
        {
            // GetInvocationList lets each handler run on its own owner. With no subscribers, the
            // empty array skips the loop. A handler not declared on a MonoBehaviour instance
            // either fails the cast or has a null Target.
            foreach (Func<float, IEnumerator> end in OnBonusChainSuccess?.GetInvocationList() ?? new Delegate[0])
                ((MonoBehaviour)end.Target).StartCoroutine(end(waitTime));
        }
    }
}
