using System;
using VELMELIX.Actions.Movement;
using VELMELIX.Entity.AITargets;
using VELMELIX.Entity.Collectibles.Collectors;
using VELMELIX.Entity.Passables;
using VELMELIX.Utility;
using UnityEngine;

namespace VELMELIX.States.AIBehaviourStates {
    public class PlacerBehavior : StateBase {
        private readonly float _sabotageRatio;
        private readonly Color color;

        private readonly IAStarPathRequester pathRequester;
        private readonly ICharacterCollectibleHandler collectibleHandler;
        private IAITarget active;

        private IPassableInfoHolder[] _passableInformations;
        private int currentTargetIndex;
        private bool pathRequested;
        private bool goingBack;

        private LastPlayerInteraction interaction = LastPlayerInteraction.None;
        private void TargetHolderOnOnLastPlayerInteraction(bool obj) {
        }
        private void OnPathDone() {
        }

        public override bool canTransitionItSelf { get; set; }

        public override void Tick() {
        }


        public override void OnEnter() {
        }

        private void UpdatePathRequester(Vector3 target) {
        }
        private void DecidePassable() {
        }
        private void SelectBridgeToRelease() {
        }
        private bool IfColorHasHighRatioSelectImmediately() {
            return false;
        }
        private bool SabotageIfNeededOrPossible() {
            return false;
        }
        private void SetTarget(IPassableInfoHolder toSabotage) {
        }
        private Func<IPassableInfoHolder, float> AvailablePassableSelector() {
            return null;
        }
        private Func<IPassableInfoHolder, float> SabotagePassableSelector() {
            return null;
        }
        private Func<IPassableInfoHolder, float> UpToRatioPassableSelector() {
            return null;
        }
        private void GetPassables() {
        }

        private enum LastPlayerInteraction {
            None,
            Enter,
            Exit
        }
    }
}
