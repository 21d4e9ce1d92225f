/*
 * Steers an agent to a passable and walks it along that passable's target positions. OnEnter
 * gathers the passables ahead of the character and picks one: the best with a filled ratio of at
 * least 0.8; otherwise, with chance _sabotageRatio, the one with the lowest ratio; otherwise the
 * one with the highest Availability for this color. SetTarget takes the first PassableAITarget
 * under it and requests an A* path to its first position. Each finished path advances to the next
 * position once the character is close enough, and after the last one active is cleared so Tick
 * chooses again.
 */
using System;
using System.Linq;
using VELMELIX.Actions.Movement;
using VELMELIX.Entity.AITargets;
using VELMELIX.Entity.Collectibles.Placers;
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
        private const float ReleaseTreshold = 0.8f;

        public PlacerBehavior(float sabotageRatio, Color color, IAStarPathRequester pathRequester, ICharacterCollectibleHandler collectibleHandler) {
            _sabotageRatio = sabotageRatio;
            this.color = color;
            this.pathRequester = pathRequester;
            this.collectibleHandler = collectibleHandler;
            pathRequester.PathDone += OnPathDone;
        }

        private void TargetHolderOnOnLastPlayerInteraction(bool obj) {
        }
        private void OnPathDone() {
            if (!pathRequested)
                return;
            var positions = ((AITarget)active).TargetPositions;
            // The index advances only when the character is within 0.1 units of the current point.
            // With three positions, reaching index 2 makes it 3, which equals Length, so OnExit
            // runs; otherwise a path is requested to the current, possibly advanced, point.
            if (Vector3.Distance(collectibleHandler.GetCharacterScriptRef().transform.position, positions[currentTargetIndex]) < 0.1f
                && ++currentTargetIndex == positions.Length)
                OnExit();
            else
                UpdatePathRequester(positions[currentTargetIndex]);
        }

        public override bool canTransitionItSelf { get; set; }

        public override void Tick() {
            if (active == null)
                OnEnter();
        }


        public override void OnEnter() {
            GetPassables();
            DecidePassable();
        }

        public override void OnExit() {
            pathRequested = false;
            active = null;
        }

        private void UpdatePathRequester(Vector3 target) {
            pathRequested = true;
            pathRequester.OnTargetChange(target);
        }
        private void DecidePassable() {
            // The checks run in order and stop at the first that sets a target. With no passables
            // none runs, active stays null, and Tick calls OnEnter again on the next tick.
            if (_passableInformations.Length > 0 && !IfColorHasHighRatioSelectImmediately() && !SabotageIfNeededOrPossible())
                SelectBridgeToRelease();
        }
        private void SelectBridgeToRelease() {
            SetTarget(_passableInformations.OrderByDescending(AvailablePassableSelector()).First());
        }
        private bool IfColorHasHighRatioSelectImmediately() {
            var best = _passableInformations.OrderByDescending(UpToRatioPassableSelector()).First();
            // The ratio is Availability divided by the number of placers under the passable: 4
            // over 5 gives 0.8, which meets the threshold, so that passable is chosen.
            if (UpToRatioPassableSelector()(best) < ReleaseTreshold)
                return false;
            SetTarget(best);
            return true;
        }
        private bool SabotageIfNeededOrPossible() {
            // Random.value lies between 0 and 1, so a ratio of 0.3 sabotages on about 30% of
            // calls.
            if (UnityEngine.Random.value >= _sabotageRatio)
                return false;
            SetTarget(_passableInformations.OrderByDescending(SabotagePassableSelector()).First());
            return true;
        }
        private void SetTarget(IPassableInfoHolder toSabotage) {
            active = toSabotage.GetComponentsInChildren<PassableAITarget>()[0];
            currentTargetIndex = 0;
            UpdatePathRequester(((AITarget)active).TargetPositions[0]);
        }
        private Func<IPassableInfoHolder, float> AvailablePassableSelector() {
            return p => p.Availability(color);
        }
        private Func<IPassableInfoHolder, float> SabotagePassableSelector() {
            // One minus the ratio, so the passable with the lowest ratio ranks first.
            return p => 1f - UpToRatioPassableSelector()(p);
        }
        private Func<IPassableInfoHolder, float> UpToRatioPassableSelector() {
            return p => p.Availability(color) / p.GetComponentsInChildren<ICollectiblePlacer>().Length;
        }
        private void GetPassables() {
            var position = collectibleHandler.GetCharacterScriptRef().transform.position;
            // Keeps passables whose forward side contains the character, because the dot product
            // of the passable-minus-character offset with the passable's forward is negative.
            var ahead = UnityEngine.Object.FindObjectsOfType<PassableBase>()
                .Where(p => Vector3.Dot(p.transform.position - position, p.transform.forward) < 0f).ToArray();
            // Drops any passable whose CollectiblePlacer lies behind some passable in that set,
            // the passable itself included, measured along that passable's forward.
            _passableInformations = ahead.Where(p => !ahead.Any(q =>
                Vector3.Dot(p.GetComponentInChildren<CollectiblePlacer>().transform.position - q.transform.position, q.transform.forward) < 0f)).ToArray();
        }

        private enum LastPlayerInteraction {
            None,
            Enter,
            Exit
        }
    }
}
