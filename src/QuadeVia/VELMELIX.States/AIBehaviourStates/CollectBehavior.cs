using System.Collections.Generic;
using VELMELIX.Actions.Movement;
using VELMELIX.Entity.AITargets;
using VELMELIX.Entity.Collectibles.Collectors;
using VELMELIX.Utility;
using UnityEngine;

namespace VELMELIX.States.AIBehaviourStates {
    public class CollectBehavior : StateBase {
        public sealed override bool canTransitionItSelf { get; set; }
        private Color color;

        private IAStarPathRequester pathRequester;
        private ICharacterCollectibleHandler collectibleHandler;

        private int currentTargetIndex = -1;
        private bool targetFound = true;
        private Vector3? randomTarget;

        private List<IAITarget> aiTargetList = new List<IAITarget>();
        private bool pathRequested;

        public override void Tick() {
        }

        private void OnPathDone() {
        }

        private bool CheckShouldReset() {
            return false;
        }

        public override void OnEnter() {
        }

        private void SetTarget(Vector3 target) {
        }

        private void GetTargetAround() {
        }
    }
}
