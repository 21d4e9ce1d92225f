using VELMELIX.DataHolders.Spawners;
using UnityEngine;

namespace VELMELIX.Entity.Environment
{
    public class RayCollectibleSpawnArea : CollectibleSpawnAreaBase
    {
        [SerializeField] protected RaySpawnPositionBounds spawnPositionBounds;

        public override void GenerateData()
        {
        }

    }

    public class RaySpawnPositionGenerator : SpawnPositionGeneratorBase
    {
        private static readonly Vector3 CollectibleSize = new Vector3(0.55f, 0.55f, 0.55f);

        public RaySpawnPositionGenerator(SpawnPositionBoundsBase spawnPositionBounds,
            float xIncrese, float zIncrese)
        {
        }

        protected sealed override void GenerateSpawnPoints(SpawnPositionBoundsBase spawnPositionBounds,
            Vector2 additionalPos, float minX, float maxX, float xIncrese,
            float minZ, float maxZ, float zIncrese)
        {
        }

        private static Vector3[] GetRayPoints(Bounds b)
        {
            return null;
        }
    }
}
