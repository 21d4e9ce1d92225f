/*
 * Tests the AI opponent parts: the state machine's transition order, the A* path creator with a
 * modifier, the target finder's choice of block, the search box, rubber-banding and the
 * camera-visibility boost. One long test follows an AI as it collects blocks and crosses bridges.
 * The constructor gives every test a managers object before anything else is built. Ai assembles a
 * full AI from its parts, Target puts a CollectibleAITarget on a coloured block, and the Probe
 * states only count their hooks.
 */
using System.Linq;
using Pathfinding;
using UnityEngine;
using VELMELIX.Actions.Movement;
using VELMELIX.Controllers.Playables;
using VELMELIX.Core;
using VELMELIX.Entity.AITargets;
using VELMELIX.Entity.Collectibles.Collectors;
using VELMELIX.Entity.Collectibles.Placers;
using VELMELIX.Entity.Passables;
using VELMELIX.PathFinding;
using VELMELIX.States;
using VELMELIX.States.AIBehaviourStates;
using VELMELIX.Utility;
using Xunit;
using static Game.Tests.BlockScene;

namespace Game.Tests
{
    public class AIOpponentTests : EngineTest
    {
        /// <summary>
        /// A state that only counts its hooks: enters, exits and ticks each rise by one per
        /// OnEnter, OnExit and Tick. canTransitionItSelf has a setter so the test can change it
        /// mid-run.
        /// </summary>
        private class Probe : IState
        {
            public int enters, exits, ticks;
            public bool canTransitionItSelf { get; set; }
            public void Tick() => ticks++;
            public void OnEnter() => enters++;
            public void OnExit() => exits++;
        }

        /// <summary>
        /// These two empty subclasses give the two probe states different types as well as
        /// different instances.
        /// </summary>
        private class ProbeA : Probe { }

        private class ProbeB : Probe { }

        /// <summary>
        /// Path modifier for the path-creator test. PreProcess does nothing, and Apply adds one
        /// unit of y to every vectorPath point, so a raised point proves the modifier ran before
        /// the callback saw the path.
        /// </summary>
        private class Lift : MonoBehaviour, IPathModifier
        {
            public void PreProcess(Path path) { }
            public void Apply(Path path)
            {
                for (int i = 0; i < path.vectorPath.Count; i++) path.vectorPath[i] += Vector3.up;
            }
        }

        /// <summary>
        /// xUnit builds a new instance for every test, so each test starts with its own managers
        /// object holding SetTargetStatus and AnimationController.
        /// </summary>
        public AIOpponentTests()
        {
            Go("managers", Vector3.zero).AddComponent<SetTargetStatus>().gameObject.AddComponent<AnimationController>();
        }

        /// <summary>
        /// Builds on Character(...) a coloured mesh child with a MaterialController, the A* creator
        /// and requester, and a TargetFinder of the given FinderType. It points the character's
        /// AIPassableHandler at its own transform and gives AIBehaviourHandler a stackSize of 2,
        /// writing private fields through EngineHost.SetField. The CharacterCollectibleHandler is
        /// returned so tests can read CollectedCount.
        /// </summary>
        private static CharacterCollectibleHandler Ai(Color color, Transform parent = null, FinderType type = FinderType.Normal)
        {
            var go = Character(Atlas(color), Vector3.zero, true);
            go.transform.SetParent(parent);
            Go("mesh", Vector3.zero, go.transform).AddComponent<MeshRenderer>().material.color = color;
            // MaterialController gets the material of the MeshRenderer found under the character,
            // and the rubber-banding test later reads that material's colour.
            go.GetComponentInChildren<MeshRenderer>().gameObject.AddComponent<MaterialController>().mat = go.GetComponentInChildren<MeshRenderer>().material;
            go.AddComponent<AStarPathCreator>();
            go.AddComponent<AStarPathRequester>();
            EngineHost.SetField(go.AddComponent<TargetFinder>(), "type", type);
            EngineHost.SetField(go.GetComponent<AIPassableHandler>(), "targetTransform", go.transform);
            EngineHost.SetField(go.AddComponent<AIBehaviourHandler>(), "stackSize", 2);
            return go.GetComponent<CharacterCollectibleHandler>();
        }

        /// <summary>
        /// Puts a block of the given colour at (x, 0, z) and returns the CollectibleAITarget added
        /// to it, so tests can check IsRunning and run counts.
        /// </summary>
        private static AITarget Target(Color color, float x, float z)
        {
            var block = Block(Atlas(color));
            block.transform.position = new Vector3(x, 0f, z);
            return block.gameObject.AddComponent<CollectibleAITarget>();
        }

        [Fact]
        public void StateMachineRunsTheFirstHoldingTransitionThenTicksTheCurrentState()
        {
            var a = new ProbeA();
            var b = new ProbeB();
            bool toB = false, toA = false;
            var machine = new StateMachine();
            machine.AddTransition(a, b, () => toB);
            machine.AddAnyTransition(a, () => toA);
            machine.SetState(a);
            // With neither condition true, the first Tick only ticks a, which SetState has already
            // entered once: (1, 0, 1).
            machine.Tick();
            Assert.Equal((1, 0, 1), (a.enters, a.exits, a.ticks));
            toB = true;
            // Once toB holds, one Tick exits a, enters b and ticks b within the same call.
            machine.Tick();
            Assert.Same(b, machine._currentState);
            Assert.Equal((1, 1, 1, 1, 0, 1), (a.enters, a.exits, a.ticks, b.enters, b.exits, b.ticks));
            toA = true;
            // This Tick takes the any-transition from b to a, so a enters a second time and ticks.
            // On the next Tick both toA and toB hold, and the any-transition to a is met first.
            // With canTransitionItSelf false it changes nothing, so a stays current at enters 2,
            // exits 1 and ticks 3 instead of moving to b.
            machine.Tick();
            machine.Tick();
            Assert.Same(a, machine._currentState);
            Assert.Equal((2, 1, 3, 1), (a.enters, a.exits, a.ticks, b.exits));
            // With canTransitionItSelf true, the same any-transition now re-enters a, giving exits
            // 2 and enters 3.
            a.canTransitionItSelf = true;
            machine.Tick();
            Assert.Equal((3, 2), (a.enters, a.exits));
        }

        [Fact]
        public void PathCreatorHandsPathsToTheCallbackAfterTheModifiers()
        {
            var go = Go("seeker", Vector3.zero, null, "Untagged", false);
            go.AddComponent<Lift>();
            var creator = go.AddComponent<AStarPathCreator>();
            go.SetActive(true);
            Path ab = null, random = null;
            // After one Step both callbacks must have been called: the AB path from the origin to
            // (3, 0, 0) and the random path from (1, 0, 1) with 2000 as its length argument.
            creator.CreateABPath(Vector3.zero, new Vector3(3f, 0f, 0f), p => ab = p);
            creator.CreateRandomPath(new Vector3(1f, 0f, 1f), 2000, p => random = p);
            EngineHost.Step();
            // Lift raised every point by one on y, so the AB end reads (3, 1, 0) and the random
            // start (1, 1, 1). Both ends move alike, so the random path's end still lies 2 units
            // from its start, checked to 3 decimals.
            Assert.Equal(new Vector3(3f, 1f, 0f), ab.vectorPath[^1]);
            Assert.Equal(new Vector3(1f, 1f, 1f), random.vectorPath[0]);
            Assert.Equal(2f, Vector3.Distance(random.vectorPath[0], random.vectorPath[^1]), 3);
        }

        [Fact]
        public void AICollectsItsColourPlacesOnItsStagesBridgeItsColourLeadsAndPassesTheBridgesInARow()
        {
            // Three AI-target bridges, each given 3 as Bridge's last argument: best at (6, 0, 8),
            // far at (-6, 0, 8) and next at (6, 0, 20). A blue block sits at next, and red blocks
            // lie at (3, 0, 0), (6, 0, 0), (-6, 0, 0) and (-6, 0, -1).
            var next = Bridge(new Vector3(6f, 0f, 20f), null, 3);
            var far = Bridge(new Vector3(-6f, 0f, 8f), null, 3);
            var best = Bridge(new Vector3(6f, 0f, 8f), null, 3);
            foreach (var bridge in new[] { next, far, best }) bridge.gameObject.AddComponent<PassableAITarget>();
            Target(Color.blue, 6f, 20f);
            var r1 = Target(Color.red, 3f, 0f);
            Target(Color.red, 6f, 0f);
            var r3 = Target(Color.red, -6f, 0f);
            Target(Color.red, -6f, -1f);
            var ai = Ai(Color.red, Go("ais", Vector3.zero).transform);
            EngineHost.Step();
            var first = best.GetComponentInChildren<CollectiblePlacer>();
            // Every stair of next turns red but only the first stair of best. r1, at distance 3
            // the nearest red block, must already be claimed after one Step.
            foreach (var stair in next.GetComponentsInChildren<CollectiblePlacer>().Append(first)) stair.ChangeColor(Color.red);
            Assert.True(r1.IsRunning);
            EngineHost.RunFor(1.5f);
            Assert.Equal(2, ai.CollectedCount);
            // Steps at most 60 times until the AI passes z 4.5, so a stuck AI ends in failed
            // assertions rather than a hang. The stair it was heading for then turns blue.
            for (var i = 0; i < 60 && ai.transform.position.z < 4.5f; i++) EngineHost.Step();
            first.ChangeColor(Color.blue);
            EngineHost.RunFor(1f);
            // After the change best reads 2 for red and far reads 0, and the AI must be running to
            // r3 at (-6, 0, 0).
            Assert.Equal((2f, 0f), (best.Availability(Color.red), far.Availability(Color.red)));
            Assert.True(r3.IsRunning);
            // Nine more seconds must bring best to 3 for red and the passable handler to stage 2,
            // and leave the finder with no target.
            EngineHost.RunFor(9f);
            Assert.Equal((3f, 2), (best.Availability(Color.red), ai.GetComponent<AIPassableHandler>().StageIndex));
            Assert.Null(ai.GetComponent<TargetFinder>()._target);
        }

        [Fact]
        public void FinderGoesForTheNearestFreeBlockOnTheCollectibleLayerAndClaimsIt()
        {
            var ai = Character(Atlas(Color.red), Vector3.zero, true);
            ai.transform.SetParent(Go("ais", Vector3.zero).transform);
            ai.AddComponent<AStarPathCreator>();
            ai.AddComponent<AStarPathRequester>();
            var finder = ai.AddComponent<TargetFinder>();
            var blocks = new[] { Target(Color.red, 0f, 2f), Target(Color.red, 0f, 3f), Target(Color.red, 0f, 4f) };
            foreach (var b in blocks) b.gameObject.layer = LayerMask.NameToLayer("Collectible");
            // blocks[0], the nearest at z 2, already has one run before the finder looks.
            blocks[0].LocalIncreaseRun();
            Raise(typeof(GameManager), "Playable");
            // The finder starts from a separate target at the origin. After three runs it must
            // hold blocks[1], the nearest block with no run, so the counts are 1, 1, 0: blocks[0]
            // keeps its earlier run and blocks[1] gets the finder's.
            finder.SetTarget(Go("start", Vector3.zero).AddComponent<CollectibleAITarget>(), TargetFinder.Status.Collecting);
            EngineHost.Run(3);
            Assert.Same(blocks[1], finder._target);
            Assert.Equal(new[] { 1, 1, 0 }, blocks.Select(b => b.LocalRunningToTargetCount));
        }

        [Fact]
        public void SearchBoxFindsCollidersAheadOfTheCharacter()
        {
            var wall = Go("wall", new Vector3(0f, 0f, 4f)).AddComponent<BoxCollider>();
            // A lone box 4 units ahead of an AI at the origin must be the single collider returned
            // for the Default layer name.
            Assert.Same(wall, Assert.Single(SearchBehaviourStateBase.GetCollidersAround(Go("ai", Vector3.zero).transform, "Default")));
        }

        [Fact]
        public void PlayerStageChangeSlowsAndDarkensOnlyRubberBandedAIs()
        {
            var root = Go("ais", Vector3.zero).transform;
            // Both AIs sit under the root that later gets AIHackHandler, but only banded uses
            // FinderType.RubberBanding.
            var banded = Ai(Color.red, root, FinderType.RubberBanding).GetComponentInChildren<MaterialController>();
            var normal = Ai(Color.blue, root).GetComponentInChildren<MaterialController>();
            root.gameObject.AddComponent<AIHackHandler>();
            // After 0.15 seconds banded's red channel must lie strictly between 0.5 and 1. By 0.45
            // seconds it must equal Color.red * 0.5, with speed in 4.3 to 4.6.
            Raise(typeof(PlayerPassableHandler), "OnPlayerStageChange", 1);
            EngineHost.RunFor(0.15f);
            var halfway = banded.mat.color;
            EngineHost.RunFor(0.3f);
            Assert.InRange(banded.GetComponentInParent<MovementBase>().Speed, 4.3f, 4.6f);
            Assert.True(halfway.r < 1f && halfway.r > 0.5f);
            Assert.Equal(Color.red * 0.5f, banded.mat.color);
            // normal must stay at speed 5 and blue, so only the rubber-banded AI is affected.
            Assert.Equal((5f, Color.blue), (normal.GetComponentInParent<MovementBase>().Speed, normal.mat.color));
        }

        [Fact]
        public void BecomingVisibleSpeedsTheCharacterUpForASecond()
        {
            var go = Go("ai", Vector3.zero, null, "Untagged", false);
            var movement = go.AddComponent<MovementBase>();
            movement.Speed = 4f;
            go.AddComponent<SpeedMultiplierSetterUpToCamera>();
            go.SetActive(true);
            // Becoming visible must lift speed from 4 to 6. After 1.05 seconds, just past one
            // second, it must be back at 4.
            EngineHost.BecameVisible(go);
            Assert.Equal(6f, movement.Speed);
            EngineHost.RunFor(1.05f);
            Assert.Equal(4f, movement.Speed);
        }
    }
}
