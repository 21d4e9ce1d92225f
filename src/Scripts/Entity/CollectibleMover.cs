/*
 * Wraps a transform so it can be tweened to a target with DOTween over 0.1 seconds, raising a
 * one-shot event when the tween completes.
 */
using System;
using DG.Tweening;
using UnityEngine;

namespace VELMELIX.Entity
{
    public class CollectibleMover
    {
        private const float LerpDuration = 0.1f;

        private readonly Transform _transform;

        public event Action OnTargetLerpEnd;

        public CollectibleMover(Transform transform)
        {
            _transform = transform;
        }

        public void LerpWhileDistance(Vector3 target)
        {
            _transform.DOMove(target, LerpDuration).OnComplete(() =>
            {
                // Handlers are cleared before they run, so each subscription fires once and a
                // handler can subscribe again for the next move.
                var end = OnTargetLerpEnd;
                OnTargetLerpEnd = null;
                end?.Invoke();
            });
        }
    }
}
