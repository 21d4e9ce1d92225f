using VELMELIX.DataHolders.Spawners;
using VELMELIX.Entity.Collectibles;
using UnityEngine;

namespace VELMELIX.Entity.Environment
{
    public class GridCollectibleSpawnArea : CollectibleSpawnAreaBase
    {
        [SerializeField] protected GridSpawnPositionBounds spawnPositionBounds;

        public override void GenerateData()
        {
        }

        protected override void OnDrawGizmos()
        {
        }

    }

    public class GridSpawnPositionGenerator : SpawnPositionGeneratorBase
    {
        public GridSpawnPositionGenerator(SpawnPositionBoundsBase spawnPositionBounds, int spawnPositionCountOnX,
            int spawnPositionCountOnZ, Vector2 additionalStartPosition)
        {
        }

        protected override void GenerateSpawnPoints(SpawnPositionBoundsBase spawnPositionBounds,
            Vector2 additionalPos, float minX, float maxX, float xIncrese,
            float minZ, float maxZ, float zIncrese)
        {
        }
    }
}
