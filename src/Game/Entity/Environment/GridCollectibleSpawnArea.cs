/*
 * Places spawn points at the centres of an evenly divided grid inside the shrunken collider
 * bounds. The area shrinks the bounds and writes them into its serialized settings, then passes
 * those settings to the generator. The generator splits the X and Z extents into the configured
 * counts and puts one point per cell on the bounds' top face, shifted by an extra XZ offset.
 */
using System.Collections.Generic;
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
            // The bounds must be stored before the generator is built, because its constructor
            // reads them from the same settings object.
            spawnPositionBounds.Bounds = GetShrinkedBounds(spawnPositionBounds);
            _spawnPositionGenerator = new GridSpawnPositionGenerator(spawnPositionBounds, spawnPositionBounds.countOnX,
                spawnPositionBounds.countOnZ, spawnPositionBounds.additionalStartPosition);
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
            var b = spawnPositionBounds.Bounds;
            // Cell size is the extent divided by the count on that axis.
            GenerateSpawnPoints(spawnPositionBounds, additionalStartPosition, b.min.x, b.max.x, b.size.x / spawnPositionCountOnX,
                b.min.z, b.max.z, b.size.z / spawnPositionCountOnZ);
        }

        protected override void GenerateSpawnPoints(SpawnPositionBoundsBase spawnPositionBounds,
            Vector2 additionalPos, float minX, float maxX, float xIncrese,
            float minZ, float maxZ, float zIncrese)
        {
            var points = new List<Vector3>();
            // Starting half a step in centres each point in its cell. For example, X from 0 to 10
            // with count 4 gives a step of 2.5 and x = 1.25, 3.75, 6.25, 8.75.
            for (var z = minZ + zIncrese / 2; z < maxZ; z += zIncrese)
                for (var x = minX + xIncrese / 2; x < maxX; x += xIncrese)
                    points.Add(new Vector3(x + additionalPos.x, spawnPositionBounds.Bounds.max.y, z + additionalPos.y));
            SpawnPositions = points.ToArray();
        }
    }
}
