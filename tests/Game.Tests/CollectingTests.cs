/*
 * Tests how a red player picks up, loses and releases blocks. Carrying builds the player, spawns
 * the given number of red blocks at the origin and runs 10 frames so they are collected before the
 * test starts.
 */
using System.Linq;
using UnityEngine;
using VELMELIX.Entity.Collectibles.Collectors;
using VELMELIX.Utility;
using Xunit;
using static Game.Tests.BlockScene;

namespace Game.Tests
{
    public class CollectingTests : EngineTest
    {
        private static CharacterCollectibleHandler Carrying(int blocks)
        {
            var red = Atlas(Color.red);
            var handler = Character(red, Vector3.zero).GetComponent<CharacterCollectibleHandler>();
            for (var i = 0; i < blocks; i++) Block(red);
            EngineHost.Run(10);
            return handler;
        }

        [Fact]
        public void CharacterPicksUpBlocksOfItsColourOnceAndStacksThem()
        {
            // A blue block at the same spot is never picked up. The single red block is parented
            // to the character at local height 0.2.
            var handler = Carrying(1);
            var other = Block(Atlas(Color.blue));
            EngineHost.Run(30);
            var mine = Assert.Single(handler.Collectibles);
            Assert.Equal((handler.transform, new Vector3(0f, 0.2f, 0f)), (mine.transform.parent, mine.transform.localPosition));
            Assert.Null(other.transform.parent);
        }

        [Fact]
        public void ChasmTakesTheBottomBlockAndAHitKnocksOffTheRest()
        {
            var handler = Carrying(3);
            var blocks = handler.Collectibles.ToArray();
            // A chasm trigger at the character's position destroys only the bottom block. A hit
            // then destroys all the remaining blocks within one step.
            Go("chasm", Vector3.zero, null, TagUtility.ChasmForPoolableCarrierTag).AddComponent<BoxCollider>().isTrigger = true;
            EngineHost.Run(2);
            Assert.Equal(blocks.Skip(1), handler.Collectibles);
            Assert.True(blocks[0].gameObject == null);
            // A destroyed block is detected by its game object comparing equal to null, which is
            // Unity's check for destroyed objects.
            handler.GetHitByAnother(1f, Vector3.zero, 1f);
            EngineHost.Step();
            Assert.Empty(handler.Collectibles);
            Assert.All(blocks, b => Assert.True(b.gameObject == null));
        }

        [Fact]
        public void DisabledCharacterReleasesItsBlocks()
        {
            var handler = Carrying(1);
            var block = handler.Collectibles[0];
            // Disabling just the handler component empties the stack and destroys the block.
            handler.enabled = false;
            EngineHost.Step();
            Assert.Empty(handler.Collectibles);
            Assert.True(block.gameObject == null);
        }
    }
}
