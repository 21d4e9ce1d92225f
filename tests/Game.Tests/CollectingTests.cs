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
        [Fact]
        public void CharacterPicksUpBlocksOfItsColourOnceAndStacksThem()
        {
            var red = Atlas(Color.red);
            var handler = Character(red, Vector3.zero).GetComponent<CharacterCollectibleHandler>();
            var mine = Block(red, new Vector3(0.5f, 0f, 0f));
            var other = Block(Atlas(Color.blue), new Vector3(-0.5f, 0f, 0f));
            EngineHost.Run(30);
            Assert.Equal(new[] { mine }, handler.Collectibles);
            Assert.Equal(handler.transform, mine.transform.parent);
            Assert.Equal(new Vector3(0f, 0.2f, 0f), mine.transform.localPosition);
            Assert.Null(other.transform.parent);
        }

        [Fact]
        public void ChasmTakesTheBottomBlockAndAHitKnocksOffTheRest()
        {
            var red = Atlas(Color.red);
            var handler = Character(red, Vector3.zero).GetComponent<CharacterCollectibleHandler>();
            var blocks = Enumerable.Range(0, 3).Select(_ => Block(red, Vector3.zero)).ToArray();
            EngineHost.Run(10);
            var first = handler.Collectibles[0];
            Go("chasm", Vector3.zero, null, TagUtility.ChasmForPoolableCarrierTag).AddComponent<BoxCollider>().isTrigger = true;
            EngineHost.Run(2);
            Assert.Equal(2, handler.CollectedCount);
            Assert.True(first.gameObject == null);
            handler.GetHitByAnother(1f, Vector3.zero, 1f);
            EngineHost.Step();
            Assert.Empty(handler.Collectibles);
            Assert.All(blocks, b => Assert.True(b == null));
        }

        [Fact]
        public void DisabledCharacterReleasesItsBlocks()
        {
            var red = Atlas(Color.red);
            var handler = Character(red, Vector3.zero).GetComponent<CharacterCollectibleHandler>();
            var block = Block(red, Vector3.zero);
            EngineHost.Run(10);
            handler.enabled = false;
            EngineHost.Step();
            Assert.Empty(handler.Collectibles);
            Assert.True(block == null);
        }
    }
}
