/*
 * Holds the world-space spawn points that a subclass fills in GenerateSpawnPoints, and converts
 * them into a given transform's local space on request.
 */
using System.Linq;
using VELMELIX.DataHolders.Spawners;
using UnityEngine;

namespace VELMELIX.Entity.Environment
{
    public abstract class SpawnPositionGeneratorBase
    {
        public Vector3[] SpawnPositions;
        protected abstract void GenerateSpawnPoints(SpawnPositionBoundsBase spawnPositionBounds,
            Vector2 additionalPos, float minX, float maxX, float xIncrese,
            float minZ, float maxZ, float zIncrese);
        public Vector3[] GetLocalSpawnPositions(Transform t)
        {
            // Returns a new array, so SpawnPositions itself stays in world space.
            return SpawnPositions.Select(t.InverseTransformPoint).ToArray();
        }
    }
}
