using System;
using System.Reflection;
using Pathfinding;
using UnityEngine;
using VELMELIX;
using VELMELIX.Actions.Movement;
using VELMELIX.Controllers.Playables;
using VELMELIX.Entity.AITargets;
using VELMELIX.Entity.Collectibles;
using VELMELIX.Entity.Collectibles.Collectors;
using VELMELIX.Entity.Collectibles.Placers;
using VELMELIX.Entity.Passables;
using VELMELIX.PathFinding;
using VELMELIX.States;
using VELMELIX.Utility;
using Xunit;

namespace Game.Tests
{
    public class AIOpponentTests : EngineTest
    {
        private class Probe : IState
        {
            public int enters, exits, ticks;
            public bool canTransitionItSelf { get; set; }
            public void Tick() => ticks++;
            public void OnEnter() => enters++;
            public void OnExit() => exits++;
        }

        private class ProbeA : Probe { }

        private class ProbeB : Probe { }

        private class Lift : MonoBehaviour, IPathModifier
        {
            public void PreProcess(Path path) { }
            public void Apply(Path path)
            {
                for (int i = 0; i < path.vectorPath.Count; i++) path.vectorPath[i] += Vector3.up;
            }
        }

        private class Paint : MonoBehaviour, IColorSetter
        {
            public Color color => Color.gray;
        }

        private static AICharacterCollectibleHandler Ai(Transform parent, Color color, FinderType type = FinderType.Normal)
        {
            var go = new GameObject("ai");
            go.SetActive(false);
            go.transform.SetParent(parent);
            go.AddComponent<CharacterController>();
            EngineHost.SetField(go.AddComponent<MovementBase>(), "speed", 6f);
            go.AddComponent<AStarPathCreator>();
            go.AddComponent<AStarPathRequester>();
            var handler = go.AddComponent<AICharacterCollectibleHandler>();
            go.AddComponent<AIPassableHandler>();
            EngineHost.SetField(go.AddComponent<TargetFinder>(), "type", type);
            EngineHost.SetField(go.AddComponent<AIBehaviourHandler>(), "stackSize", 2);
            var mesh = new GameObject("mesh", typeof(MeshRenderer));
            mesh.transform.SetParent(go.transform);
            mesh.GetComponent<Renderer>().material.color = color;
            mesh.AddComponent<MaterialController>().mat = mesh.GetComponent<Renderer>().material;
            var atlas = ScriptableObject.CreateInstance<AtlasHolderSO>();
            EngineHost.SetField(atlas, "color", color);
            handler.ColorSelectorOnOnColorSet(atlas);
            handler.SetHolder(new GameObject("holder").AddComponent<PlayerCollectibleHolder>());
            go.SetActive(true);
            return handler;
        }

        private static AITarget Block(float x, float z, Color color)
        {
            var go = new GameObject("block", typeof(MeshRenderer), typeof(Collectible)) { tag = TagUtility.CollectibleTag };
            go.AddComponent<BoxCollider>().isTrigger = true;
            go.transform.position = new Vector3(x, 0f, z);
            go.GetComponent<Renderer>().material.color = color;
            return go.AddComponent<CollectibleAITarget>();
        }

        private static GameObject Bridge(float x)
        {
            var go = new GameObject("bridge", typeof(Paint));
            go.SetActive(false);
            go.transform.position = new Vector3(x, 0f, 10f);
            new GameObject("area", typeof(CollectiblePositionHolder)).transform.SetParent(go.transform, false);
            for (int i = 0; i < 3; i++)
            {
                var stair = new GameObject("stair");
                stair.transform.SetParent(go.transform, false);
                stair.transform.localPosition = new Vector3(0f, i * 0.5f, i + 1);
                var blocker = new GameObject("blocker", typeof(BoxCollider));
                blocker.transform.SetParent(stair.transform, false);
                EngineHost.SetField(stair.AddComponent<CollectiblePlacer>(), "blocker", blocker.GetComponent<BoxCollider>());
            }
            var bridge = go.AddComponent<PassableBridge>();
            foreach (var (f, v) in new (string, object)[] { ("mainCollider", go.AddComponent<BoxCollider>()), ("passRefference", go.transform), ("inRef", go.transform), ("lights", new UnityEngine.VFX.VisualEffect[0]) })
                EngineHost.SetField(bridge, f, v);
            go.AddComponent<PassableAITarget>();
            go.SetActive(true);
            return go;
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
            machine.Tick();
            Assert.Equal((1, 0, 1), (a.enters, a.exits, a.ticks));
            toB = true;
            machine.Tick();
            Assert.Same(b, machine._currentState);
            Assert.Equal((1, 1, 1, 1, 0, 1), (a.enters, a.exits, a.ticks, b.enters, b.exits, b.ticks));
            toA = true;
            machine.Tick();
            machine.Tick();
            Assert.Same(a, machine._currentState);
            Assert.Equal((2, 1, 3, 1), (a.enters, a.exits, a.ticks, b.exits));
        }

        [Fact]
        public void PathCreatorHandsPathsToTheCallbackAfterTheModifiers()
        {
            var go = new GameObject("seeker", typeof(Lift));
            go.SetActive(false);
            var creator = go.AddComponent<AStarPathCreator>();
            go.SetActive(true);
            Path ab = null, random = null;
            creator.CreateABPath(Vector3.zero, new Vector3(3f, 0f, 0f), p => ab = p);
            creator.CreateRandomPath(new Vector3(1f, 0f, 1f), 2000, p => random = p);
            EngineHost.Step();
            Assert.Equal(new Vector3(3f, 1f, 0f), ab.vectorPath[^1]);
            Assert.Equal(new Vector3(1f, 1f, 1f), random.vectorPath[0]);
            Assert.Equal(2f, Vector3.Distance(random.vectorPath[0], random.vectorPath[^1]), 3);
        }

        [Fact]
        public void AICollectsItsColourWalksUpTheBestBridgeAndGoesBackWhenEmpty()
        {
            new GameObject("anim").AddComponent<AnimationController>();
            var far = Bridge(-4f);
            var best = Bridge(6f);
            Block(0f, 2f, Color.blue);
            var r1 = Block(3f, 0f, Color.red);
            var r2 = Block(6f, 0f, Color.red);
            var r3 = Block(-6f, 0f, Color.red);
            var ai = Ai(null, Color.red);
            EngineHost.Step();
            best.GetComponentInChildren<CollectiblePlacer>().ChangeColor(Color.red);
            Assert.True(r1.IsRunning);
            EngineHost.RunFor(1.5f);
            Assert.Equal(2, ai.CollectedCount);
            EngineHost.RunFor(3f);
            Assert.Equal(best.GetComponent<PassableAITarget>().TargetPositions[2], ai.transform.position);
            ai.Collectibles.Clear();
            EngineHost.RunFor(0.1f);
            Assert.True(r3.IsRunning);
            EngineHost.RunFor(3.5f);
            Assert.Equal(1, ai.CollectedCount);
            Assert.Equal(r3.transform.position, ai.transform.position);
        }

        [Fact]
        public void PlayerStageChangeSlowsAndDarkensOnlyRubberBandedAIs()
        {
            new GameObject("anim").AddComponent<AnimationController>();
            var root = new GameObject("ais");
            root.SetActive(false);
            root.AddComponent<AIHackHandler>();
            var banded = Ai(root.transform, Color.red, FinderType.RubberBanding);
            var normal = Ai(root.transform, Color.blue);
            root.SetActive(true);
            var raise = (Action<int>)typeof(PlayerPassableHandler).GetField("OnPlayerStageChange", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            raise(1);
            EngineHost.RunFor(0.15f);
            var halfway = banded.GetComponentInChildren<MaterialController>().mat.color;
            EngineHost.RunFor(0.3f);
            Assert.InRange(banded.GetComponent<MovementBase>().Speed, 5.3f, 5.6f);
            Assert.True(halfway.r < 1f && halfway.r > 0.5f);
            Assert.Equal(Color.red * 0.5f, banded.GetComponentInChildren<MaterialController>().mat.color);
            Assert.Equal(6f, normal.GetComponent<MovementBase>().Speed);
            Assert.Equal(Color.blue, normal.GetComponentInChildren<MaterialController>().mat.color);
        }

        [Fact]
        public void TargetFinderSendsTheTriggerTargetToThePathRequesterAndWarnsOnOneWithoutTransform()
        {
            new GameObject("anim").AddComponent<AnimationController>();
            var block = Block(0.8f, 0f, Color.blue);
            var ai = Ai(null, Color.red).GetComponent<TargetFinder>();
            ai.GetComponent<AIBehaviourHandler>().enabled = false;
            EngineHost.RunFor(1f);
            Assert.Same(block, ai._target);
            Assert.Equal(block.transform.position, ai.transform.position);
            var gone = Block(5f, 0f, Color.blue);
            UnityEngine.Object.Destroy(gone.gameObject);
            EngineHost.Step();
            ai.SetTarget(gone, TargetFinder.Status.Collecting);
            EngineHost.RunFor(1f);
            Assert.Contains(EngineHost.Log, l => l.Contains("Target has no transform"));
            Assert.Equal(block.transform.position, ai.transform.position);
        }
    }
}
