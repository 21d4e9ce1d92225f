/*
 * Drives an agent toward collectibles of its own color. It finds each CollectibleAITarget that is
 * not running, allows collection and has a main color equal to this state's color, and sorts them
 * by distance. It then calls LocalIncreaseRun on the nearest and asks the A* path requester for a
 * path to it. OnEnter repeats the search when Tick finds no target or a target that is destroyed
 * or no longer allowed, and again after each requested path completes.
 */
using System.Collections.Generic;
using System.Linq;
using VELMELIX.Actions.Movement;
using VELMELIX.Entity.AITargets;
using VELMELIX.Entity.Collectibles.Collectors;
using VELMELIX.Utility;
using UnityEngine;
using VELMELIX.Entity;

namespace VELMELIX.States.AIBehaviourStates {
    public class CollectBehavior : StateBase {
        public sealed override bool canTransitionItSelf { get; set; }
        private Color color;

        private IAStarPathRequester pathRequester;
        private ICharacterCollectibleHandler collectibleHandler;

        /// <summary>
        /// -1 means no target is held, and OnExit calls LocalDecreaseRun only when this is 0 or
        /// more.
        /// </summary>
        private int currentTargetIndex = -1;
        private bool targetFound = true;
        private Vector3? randomTarget;

        private List<IAITarget> aiTargetList = new List<IAITarget>();
        private bool pathRequested;

        public CollectBehavior(Color color, IAStarPathRequester pathRequester, ICharacterCollectibleHandler collectibleHandler) {
            this.color = color;
            this.pathRequester = pathRequester;
            this.collectibleHandler = collectibleHandler;
            pathRequester.PathDone += OnPathDone;
        }

        public override void Tick() {
            if (CheckShouldReset())
                OnEnter();
        }

        /// <summary>
        /// Each completed path restarts selection, so the target is chosen again from the current
        /// scene after every path.
        /// </summary>
        private void OnPathDone() {
            if (pathRequested)
                OnEnter();
        }

        private bool CheckShouldReset() {
            if (!targetFound)
                return true;
            var target = (AITarget)aiTargetList[currentTargetIndex];
            return target == null || !target.GetComponent<ICollectible>().AllowThisCollectible;
        }

        public override void OnEnter() {
            // OnExit runs first so the previous target's LocalIncreaseRun is matched by a
            // LocalDecreaseRun before a new target is chosen.
            OnExit();
            GetTargetAround();
            targetFound = aiTargetList.Count > 0;
            if (!targetFound)
                return;
            currentTargetIndex = 0;
            ((AITarget)aiTargetList[0]).LocalIncreaseRun();
            SetTarget(aiTargetList[0].Transform.position);
        }

        public override void OnExit() {
            pathRequested = false;
            if (currentTargetIndex >= 0)
                ((AITarget)aiTargetList[currentTargetIndex]).LocalDecreaseRun();
            currentTargetIndex = -1;
        }

        private void SetTarget(Vector3 target) {
            pathRequested = true;
            pathRequester.OnTargetChange(target);
        }

        private void GetTargetAround() {
            var position = collectibleHandler.GetCharacterScriptRef().transform.position;
            // Sorted nearest first: targets 4 and 1.5 units away end up in the order 1.5 then 4,
            // so index 0 is the closest.
            aiTargetList = Object.FindObjectsOfType<CollectibleAITarget>()
                .Where(t => !t.IsRunning && t.TryGetComponent(out ICollectible c) && c.AllowThisCollectible && c.MaterialsMainColor == color)
                .OrderBy(t => Vector3.Distance(position, t.transform.position))
                .ToList<IAITarget>();
        }
    }
}
