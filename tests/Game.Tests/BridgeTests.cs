using System;
using UnityEngine;
using VELMELIX.Entity.Collectibles;
using VELMELIX.Entity.Collectibles.Collectors;
using VELMELIX.Entity.Collectibles.Placers;
using VELMELIX.Entity.Passables;
using VELMELIX.Managers;
using Xunit;
using static Game.Tests.BlockScene;

namespace Game.Tests
{
    public class BridgeTests : EngineTest
    {
        [Fact]
        public void BridgeLetsThroughOnceFromTheRightSideAColourWithPlacedBlocks()
        {
            var bridge = Bridge(new Vector3(0f, 0f, 5f));
            EngineHost.Step();
            Assert.False(bridge.CheckCanPass(Vector3.forward, null, Color.red, false));
            bridge.GetComponentInChildren<CollectiblePlacer>().ChangeColor(Color.red);
            Assert.True(bridge.CheckCanPass(Vector3.forward, null, Color.red, false));
            Assert.False(bridge.CheckCanPass(Vector3.forward, null, Color.red, true));
            Assert.False(bridge.CheckCanPass(Vector3.back, null, Color.red, false));
            Assert.False(bridge.CheckCanPass(Vector3.forward, null, Color.blue, false));
        }

        [Fact]
        public void PlayerWalkingUpTheStairsPlacesOneBlockOnEachAndColoursIt()
        {
            var red = Atlas(Color.red);
            var handler = Character(red, Vector3.zero).GetComponent<CharacterCollectibleHandler>();
            Block(red, Vector3.zero);
            Block(red, Vector3.zero);
            EngineHost.Run(10);
            var bridge = Bridge(new Vector3(0f, 0f, 5f));
            var stairs = bridge.GetComponentsInChildren<CollectiblePlacer>();
            EngineHost.HoldKey("up", true);
            EngineHost.RunFor(0.4f);
            Assert.Equal(1, handler.CollectedCount);
            Assert.Equal(1f, bridge.Availability(Color.red));
            Assert.Equal(Color.red, stairs[0].GetComponent<Renderer>().material.color);
            EngineHost.RunFor(0.2f);
            Assert.Equal(0, handler.CollectedCount);
            Assert.Equal(2f, bridge.Availability(Color.red));
        }

        [Fact]
        public void PassingRaisesTheStageCarriesThePlayerOnAndEndsTheStageWhenAllBridgesArePassed()
        {
            var stages = Go("arena", Vector3.zero).transform;
            Go("stage 0", Vector3.zero, stages);
            var stage = Go("stage 1", Vector3.zero, stages);
            stage.AddComponent<PassableChecker>();
            var playerBridge = Bridge(new Vector3(0f, 0f, 5f), stage.transform, 1);
            var aiBridge = Bridge(new Vector3(10f, 0f, 5f), stage.transform, 1);
            EngineHost.Step();
            aiBridge.GetComponentInChildren<CollectiblePlacer>().ChangeColor(Color.blue);
            playerBridge.GetComponentInChildren<CollectiblePlacer>().ChangeColor(Color.red);
            var player = Character(Atlas(Color.red), new Vector3(0f, 0f, 4.2f)).GetComponent<PlayerPassableHandler>();
            var ai = Character(Atlas(Color.blue), new Vector3(10f, 0f, 0f), true).GetComponent<AIPassableHandler>();
            int raised = -1, done = -1;
            Action<int> onStage = i => raised = i, onDone = i => done = i;
            PlayerPassableHandler.OnPlayerStageChange += onStage;
            PassableChecker.OnStageDone += onDone;
            EngineHost.RunFor(1f);
            Assert.Equal((1, 1, -1), (player.StageIndex, raised, done));
            Assert.InRange(player.transform.position.z, 9f, 9.5f);
            Assert.False(playerBridge.PassableInformation.MeshGameObject.activeSelf);
            EngineHost.PressKey("left");
            EngineHost.HoldKey("left", true);
            EngineHost.Step();
            EngineHost.HoldKey("left", false);
            var z = player.transform.position.z;
            ai.transform.position = new Vector3(10f, 0f, 4.2f);
            EngineHost.Run(10);
            PlayerPassableHandler.OnPlayerStageChange -= onStage;
            PassableChecker.OnStageDone -= onDone;
            Assert.Equal(z, player.transform.position.z);
            Assert.Equal((1, 1), (ai.StageIndex, done));
        }

        [Fact]
        public void EndStairTakesOnlyAnotherColourFromAStackEndOrBeforeTheGate()
        {
            var red = Atlas(Color.red);
            var stack = Go("stack", Vector3.zero);
            stack.AddComponent<WhileLerpCollectiblesLastChildEnd>();
            var loose = Block(red, Vector3.zero);
            loose.transform.SetParent(Go("loose", Vector3.zero).transform);
            var stacked = Block(red, Vector3.zero);
            stacked.transform.SetParent(stack.transform);
            var stair = Placer<EndStairPlacer>(new Vector3(0f, 0f, 5f), null);
            Assert.False(stair.Activate(Color.red, loose.Collider, Vector3.zero, 1));
            stair.IsLastOneBeforeGate = true;
            Assert.True(stair.Activate(Color.red, loose.Collider, Vector3.zero, 1));
            stair.IsLastOneBeforeGate = false;
            EngineHost.RunFor(0.2f);
            Assert.Equal(Color.red, stair.Color);
            Assert.False(stair.Activate(Color.red, stacked.Collider, Vector3.zero, 1));
        }

        [Fact]
        public void BonusPlacerTakesItsFixedColourOutsidePlayMode()
        {
            Make<CameraHandler>().Mode = CameraMode.Menu;
            var placer = Placer<BonusCollectiblePlacer>(Vector3.zero, null);
            EngineHost.SetField(placer, "c", Color.green);
            placer.ChangeColor(Color.red);
            Assert.Equal(Color.green, placer.Color);
            CameraHandler.Instance.Mode = CameraMode.Play;
            placer.ChangeColor(Color.red);
            Assert.Equal(Color.red, placer.Color);
        }
    }
}
