/*
 * Base for AI search states. It holds shared references and a colour, and provides a physics query
 * for colliders in front of an AI. Subclasses implement Tick, OnEnter and OnExit.
 */
using VELMELIX.Utility;
using UnityEngine;

namespace VELMELIX.States.AIBehaviourStates
{
    public abstract class SearchBehaviourStateBase : IState
    {
        /// <summary>
        /// These are half sizes, so the box measures 10 by 2000 by 10 units and catches colliders
        /// far above or below.
        /// </summary>
        private static readonly Vector3 HalfExtends = new Vector3(5f, 1000f, 5f);
        public bool canTransitionItSelf { get; set; }

        protected readonly Transform _transform;
        protected readonly ITargetHolder _targetHolder;
        protected Color Color;

        protected readonly Actions.Movement.IAStarPathRequester _aStarPathRequester;

        public abstract void Tick();
        public abstract void OnEnter();
        public abstract void OnExit();

        public static Collider[] GetCollidersAround(Transform transform, string layerMask)
        {
            // The box is centred two units ahead along the transform's forward and rotated with
            // it. It tests only the named layer and ignores trigger colliders.
            var pos = transform.position + transform.forward * 2;
            var quat = transform.rotation;
            var layer = LayerMask.GetMask(layerMask);

            const QueryTriggerInteraction ignore = QueryTriggerInteraction.Ignore;
            return Physics.OverlapBox(pos, HalfExtends, quat, layer, ignore);
        }
    }
}
