/*
 * Tests how collectible blocks are laid out: the main spawner at its position holders together
 * with an AI's bonus blocks, the bonus spawner sized by BonusStageList, and the order a grid spawn
 * area hands out points. Scenes are built with the BlockScene helpers, and each test runs a few
 * frames before counting the Collectible children under the holders.
 */
using System.Collections.Generic;
using System.Linq;
using SupersonicWisdomSDK;
using UnityEngine;
using VELMELIX;
using VELMELIX.Core;
using VELMELIX.DataHolders;
using VELMELIX.DataHolders.Spawners;
using VELMELIX.Entity;
using VELMELIX.Entity.Collectibles;
using VELMELIX.Entity.Collectibles.Collectors;
using VELMELIX.Entity.Environment;
using VELMELIX.Entity.Passables;
using VELMELIX.Managers;
using Xunit;
using static Game.Tests.BlockScene;

namespace Game.Tests
{
    public class SpawningTests : EngineTest
    {
        /// <summary>
        /// The object stays inactive until both private fields are set, so the area's enable-time
        /// code already sees its bounds and per-player count.
        /// </summary>
        private static GridCollectibleSpawnArea Area(Vector3 pos, Vector3 size, GridSpawnPositionBounds bounds, int count = 0)
        {
            var go = Go("area", pos, null, "Untagged", false);
            go.AddComponent<BoxCollider>().size = size;
            go.AddComponent<BoundHolder>();
            var area = go.AddComponent<GridCollectibleSpawnArea>();
            EngineHost.SetField(area, "spawnPositionBounds", bounds);
            EngineHost.SetField(area, "collectibleCountForEachPlayer", count);
            go.SetActive(true);
            return area;
        }

        [Fact]
        public void PlayableLaysOutThePlayersBlocksAtEachHolderAndAnAIsBonusBlocks()
        {
            Make<SupersonicWisdom>();
            Make<ColorHolder>();
            Make<PoolEntity>();
            Make<GameManager>();
            var red = ColorHolder.PlayerMaterials[0];
            var area = Area(new Vector3(2f, 0.5f, 3f), Vector3.one, new GridSpawnPositionBounds(), 3);
            var bonus = Go("bonus", Vector3.zero).AddComponent<BonusItem>();
            EngineHost.SetField(bonus, "sost", 1);
            Make<AICharacterCollectibleHandler>(null, ("bonuses", new List<BonusItem> { bonus }));
            var prefab = Block(red, Go("prefabs", Vector3.down * 50f).transform);
            prefab.gameObject.AddComponent<AICollectibleMover>();
            // Two holders with 2 blocks each give the 4 red blocks counted below; the one other
            // block takes the second player color from the AI's bonus.
            EngineHost.SetField(prefab, "collectibleCount", 2);
            var spawner = Go("spawner", Vector3.zero, null, "Untagged", false);
            var holders = Go("holders", Vector3.zero, spawner.transform).transform;
            Go("holder", new Vector3(0f, 0.5f, 0f), holders).AddComponent<CollectiblePositionHolder>();
            Go("holder", new Vector3(1f, 0.5f, 1f), holders).AddComponent<CollectiblePositionHolder>();
            spawner.AddComponent<MainCollectibleSpawner>().prefab = prefab.gameObject;
            spawner.SetActive(true);

            EngineHost.Run(3);
            var blocks = holders.GetComponentsInChildren<Collectible>();
            // Zero height means a block counts only at y 0.5, with x from -4 to 4 and z from 1 to
            // 9.
            var field = new Bounds(new Vector3(0f, 0.5f, 5f), new Vector3(8f, 0f, 8f));
            Assert.Equal(4, blocks.Count(b => b.MaterialsMainColor == red.Color && field.Contains(b.transform.position)));
            Assert.Equal(ColorHolder.PlayerMaterials[1].Color, Assert.Single(blocks, b => b.MaterialsMainColor != red.Color).MaterialsMainColor);
            area.transform.position = blocks[0].transform.position;
            // A blue stage change at the first block's position lifts BallCount to 5 at once; one
            // frame later a red block there is replaced by a blue one, leaving 3 red and the count
            // equal to the blocks present.
            Raise(typeof(CharacterPassableHandler), "OnCharacterStageChange", Atlas(Color.blue, 5f, 5f), area, true, new List<ICollectible>(), 1);
            Assert.Equal(5, CollectibleSpawnerBase.BallCount);
            EngineHost.Step();
            blocks = holders.GetComponentsInChildren<Collectible>();
            Assert.Equal(3, blocks.Count(b => b.MaterialsMainColor == red.Color));
            Assert.Single(blocks, b => b.MaterialsMainColor == Color.blue && b.transform.position == area.transform.position);
            Assert.Equal(blocks.Length, CollectibleSpawnerBase.BallCount);
        }

        [Fact]
        public void BonusSpawnerLaysOutBlocksAtItsHoldersOnPlayable()
        {
            Make<SupersonicWisdom>();
            Make<ColorHolder>();
            Make<PoolEntity>();
            Make<GameManager>();
            Make<UIBonusTimer>();
            // A capacity of 2 for the only stage, over two holders, gives the 4 blocks asserted
            // below.
            CharacterValueManager.BonusStageList = new[] { new BonusStage { BonusCapacity = new[] { 2 } } };
            var prefab = Block(ColorHolder.PlayerMaterials[0], Go("prefabs", Vector3.down * 50f).transform);
            prefab.gameObject.AddComponent<AICollectibleMover>();
            var spawner = Go("spawner", Vector3.zero, null, "Untagged", false);
            var holders = Go("holders", Vector3.zero, spawner.transform).transform;
            for (var z = 2; z > 0; z--) Go("holder", new Vector3(0f, 0.5f, z), holders).AddComponent<BonusCollectiblePositionHolder>();
            spawner.AddComponent<BonusCollectibleSpawner>().prefab = prefab.gameObject;
            spawner.SetActive(true);
            EngineHost.Run(3);
            Assert.Equal(4, holders.GetComponentsInChildren<Collectible>().Length);
        }

        [Fact]
        public void GridAreaHandsOutItsGridInsideTheShrunkBoundsInOrder()
        {
            var area = Area(new Vector3(10f, 0f, 0f), new Vector3(4f, 1f, 4f),
                new GridSpawnPositionBounds { shrink = new Vector3(1f, 0f, 1f), countOnX = 2, countOnZ = 2 });
            // The expected points are the centres of a 2 by 2 grid over x 9 to 11 and z -1 to 1,
            // handed out with x changing first; the fifth call starts over, and y sits at the
            // box's top, 0.5.
            Assert.Equal(new[] { 9.5f, -0.5f, 10.5f, -0.5f, 9.5f, 0.5f, 10.5f, 0.5f, 9.5f, -0.5f },
                Enumerable.Range(0, 5).Select(_ => area.NextCollectibleSpawnPosition).SelectMany(p => new[] { p.x, p.z }));
            Assert.Equal(0.5f, area.NextCollectibleSpawnPosition.y);
        }
    }
}
