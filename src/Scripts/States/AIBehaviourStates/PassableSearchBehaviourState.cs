/*
 * Declares a search state with passable, sabotage-ratio and dumbness fields whose methods have
 * empty bodies. Tick, OnEnter and OnExit do nothing, both bool helpers return false, and the three
 * selector factories return null, so none of these members chooses or moves toward a passable.
 */
using System;
using VELMELIX.Entity.Collectibles.Collectors;
using VELMELIX.Entity.Passables;
using JetBrains.Annotations;
using UnityEngine;

namespace VELMELIX.States.AIBehaviourStates {
    public class PassableSearchBehaviourState : SearchBehaviourStateBase {
        [CanBeNull] private IPassableInfoHolder[] _passableInformations;

        private readonly float _sabotageRatio;
        private readonly float _dumbness;

        public override void Tick() {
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

        public override void OnEnter() {
        }

        public override void OnExit() {
            
        }
    }
}
