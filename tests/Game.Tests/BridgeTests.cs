/*
 * Tests bridges and stair placers built by BlockScene. It covers whether a colour may pass, how
 * carried blocks end up on stairs, how the player and an AI change stage, and which blocks a stair
 * accepts. The long walk test subscribes to static stage events and drives the player by holding
 * keys. It moves the AI by hand a fixed distance per frame, then checks carried counts and
 * per-colour availability after each leg. The static handlers are unsubscribed near the end of
 * that test so they do not outlive it.
 */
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
        /// <summary>
        /// Colours only the first stair found under the bridge. One coloured stair is enough for
        /// CheckCanPass to let that colour through.
        /// </summary>
        private static void Place(PassableBridge bridge, Color c) => bridge.GetComponentInChildren<CollectiblePlacer>().ChangeColor(c);

        [Fact]
        public void BridgeLetsThroughOnceFromTheRightSideAColourWithPlacedBlocks()
        {
            var bridge = Bridge(Vector3.zero);
            EngineHost.Step();
            // Red cannot pass before any stair is red. Once one is, red passes when coming
            // forward, but not with the last argument true and not when coming from the back.
            Assert.False(bridge.CheckCanPass(Vector3.forward, null, Color.red, false));
            Place(bridge, Color.red);
            Assert.True(bridge.CheckCanPass(Vector3.forward, null, Color.red, false));
            Assert.False(bridge.CheckCanPass(Vector3.forward, null, Color.red, true));
            Assert.False(bridge.CheckCanPass(Vector3.back, null, Color.red, false));
        }

        [Fact]
        public void CharactersPlaceTheirBlocksOnTheStairsAndPassTheirBridgesToTheNextStage()
        {
            var (red, blue) = (Atlas(Color.red), Atlas(Color.blue));
            var player = Character(red, Vector3.zero).GetComponent<PlayerPassableHandler>();
            var ai = Character(blue, Vector3.zero, true).GetComponent<AIPassableHandler>();
            var carried = new[] { player.GetComponent<CharacterCollectibleHandler>(), ai.GetComponent<CharacterCollectibleHandler>() };
            foreach (var atlas in new[] { red, blue, red, blue }) Block(atlas);
            EngineHost.Run(10);
            // After 10 frames in which the two characters collect the blocks at the origin, the AI
            // is moved to x = 10, in front of the second bridge.
            ai.transform.position = new Vector3(10f, 0f, 0f);
            // Makes stage 0 a child of arena. An assignment evaluates to its right-hand side, so
            // stage 1 is also parented to arena, as stage 0's sibling.
            var stage = Go("stage 1", Vector3.zero, Go("stage 0", Vector3.zero).transform.parent = Go("arena", Vector3.zero).transform);
            stage.AddComponent<PassableChecker>();
            var bridges = new[] { Bridge(new Vector3(0f, 0f, 5f), stage.transform), Bridge(new Vector3(10f, 0f, 5f), stage.transform) };
            // Both start at -1 so that an event that never fires can be told apart from index 0.
            int raised = -1, done = -1;
            Action<int> onStage = i => raised = i, onDone = i => done = i;
            PlayerPassableHandler.OnPlayerStageChange += onStage;
            PassableChecker.OnStageDone += onDone;
            EngineHost.HoldKey("up", true);
            // Steps the engine while pushing the AI forward by aiStep each frame. The default 1/12
            // moves it 2 units over 24 frames and 1 unit over 12.
            void Walk(int frames, float aiStep = 1f / 12)
            {
                for (var i = 0; i < frames; i++)
                {
                    ai.transform.position += Vector3.forward * aiStep;
                    EngineHost.Step();
                }
            }
            (int, int, float, float) Placed() =>
                (carried[0].CollectedCount, carried[1].CollectedCount, bridges[0].Availability(Color.red), bridges[1].Availability(Color.blue));
            // After 24 frames each character has put one block on its own bridge: each still
            // carries 1, and each bridge has availability 1 in its colour. The player's extra
            // count is 1 and its stair is now red.
            Walk(24);
            Assert.Equal((1, 1, 1f, 1f), Placed());
            Assert.Equal(1, carried[0].extraCollectibleCount);
            Assert.Equal(Color.red, bridges[0].GetComponentInChildren<CollectiblePlacer>().GetComponent<Renderer>().material.color);
            // Twelve more frames place the second block on each bridge, leaving nothing carried
            // and availability 2.
            Walk(12);
            Assert.Equal((0, 0, 2f, 2f), Placed());
            // The AI stays put for 13 frames while the player walks on. After the key is released
            // and one more second passes, the player is in stage 1 and the stage change raised 1.
            // The AI is still at stage 0, and no stage-done event has fired.
            Walk(13, 0f);
            EngineHost.HoldKey("up", false);
            var z = player.transform.position.z;
            EngineHost.RunFor(1f);
            Assert.Equal((1, 1, 0, -1), (player.StageIndex, raised, ai.StageIndex, done));
            // Passing the bridge moves the player about 5 units along z, and the first bridge's
            // mesh object is switched off.
            Assert.InRange(player.transform.position.z - z, 4.9f, 5.1f);
            Assert.False(bridges[0].PassableInformation.MeshGameObject.activeSelf);
            // With "up" released, the player must not move during the next walk. Meanwhile the AI,
            // pushed forward again, crosses its bridge, reaching stage 1, and OnStageDone reports
            // 1.
            EngineHost.HoldKey("left", true);
            EngineHost.Step();
            EngineHost.HoldKey("left", false);
            z = player.transform.position.z;
            Walk(13);
            PlayerPassableHandler.OnPlayerStageChange -= onStage;
            PassableChecker.OnStageDone -= onDone;
            Assert.Equal(z, player.transform.position.z);
            Assert.Equal((1, 1), (ai.StageIndex, done));
        }

        [Fact]
        public void EndStairTakesOnlyAnotherColourFromAStackEndOrBeforeTheGate()
        {
            var red = Atlas(Color.red);
            var loose = Block(red, Go("loose", Vector3.zero).transform);
            var stacked = Block(red, Go("stack", Vector3.zero).AddComponent<WhileLerpCollectiblesLastChildEnd>().transform);
            var stair = Placer<EndStairPlacer>(new Vector3(0f, 0f, 5f));
            // A red block lying loose is refused unless the stair is the last one before the gate.
            // After 0.2 seconds the stair shows red, and from then on a red block whose parent is
            // a stack end is refused too.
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
            // In Menu camera mode the bonus placer ignores ChangeColor and keeps its preset colour
            // c.
            Make<CameraHandler>().Mode = CameraMode.Menu;
            var placer = Placer<BonusCollectiblePlacer>(Vector3.zero);
            EngineHost.SetField(placer, "c", Color.green);
            placer.ChangeColor(Color.red);
            Assert.Equal(Color.green, placer.Color);
        }
    }
}
