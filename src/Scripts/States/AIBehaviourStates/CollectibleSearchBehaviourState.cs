/*
 * Declares a search state with timing, interactable and mover fields whose methods have empty
 * bodies: Tick, OnEnter and OnExit do nothing, and CheckInBridge returns false on every call.
 */
using VELMELIX.Actions.Movement;
using VELMELIX.Interactions;
using UnityEngine;

namespace VELMELIX.States.AIBehaviourStates {
    public sealed class CollectibleSearchBehaviourState : SearchBehaviourStateBase {
        private const float TimeBetweenSearch = 0.2f;
        private readonly IInteractable _interactable;
        private readonly IMover<Vector3, CharacterController> _mover;
        private float _deltaTimeForSearch;
        private bool canSearch;

        private void AStarPathRequesterOnOnJobDone() {
        }

        private void GetTarget() {
        }

        public override void Tick() {
        }

        private bool CheckInBridge() {
            return false;
        }

        public override void OnEnter() {
        }

        public override void OnExit() {
        }
    }
}
