/*
 * Generates spawn points on a fixed-step grid over the shrunken bounds. It keeps only the points
 * with ground under all four top corners of a collectible-sized box. The area stores the shrunken
 * bounds in its settings and passes them with the X and Z steps to the generator. The generator
 * raycasts inside its constructor, so the colliders must already exist when Awake runs.
 */
using System.Collections.Generic;
using System.Linq;
using VELMELIX.DataHolders.Spawners;
using UnityEngine;

namespace VELMELIX.Entity.Environment
{
    public class RayCollectibleSpawnArea : CollectibleSpawnAreaBase
    {
        [SerializeField] protected RaySpawnPositionBounds spawnPositionBounds;

        public override void GenerateData()
        {
            spawnPositionBounds.Bounds = GetShrinkedBounds(spawnPositionBounds);
            _spawnPositionGenerator = new RaySpawnPositionGenerator(spawnPositionBounds, spawnPositionBounds.xIncrease, spawnPositionBounds.zIncrease);
        }

    }

    public class RaySpawnPositionGenerator : SpawnPositionGeneratorBase
    {
        /// <summary>
        /// This size sets both the corner offsets (±0.275 from the point) and the ray length of
        /// 1.1.
        /// </summary>
        private static readonly Vector3 CollectibleSize = new Vector3(0.55f, 0.55f, 0.55f);

        public RaySpawnPositionGenerator(SpawnPositionBoundsBase spawnPositionBounds,
            float xIncrese, float zIncrese)
        {
            var b = spawnPositionBounds.Bounds;
            // No extra offset is passed, so the points lie exactly on the step grid.
            GenerateSpawnPoints(spawnPositionBounds, Vector2.zero, b.min.x, b.max.x, xIncrese, b.min.z, b.max.z, zIncrese);
        }

        protected sealed override void GenerateSpawnPoints(SpawnPositionBoundsBase spawnPositionBounds,
            Vector2 additionalPos, float minX, float maxX, float xIncrese,
            float minZ, float maxZ, float zIncrese)
        {
            var points = new List<Vector3>();
            for (var z = minZ + zIncrese / 2; z < maxZ; z += zIncrese)
                for (var x = minX + xIncrese / 2; x < maxX; x += xIncrese)
                {
                    var p = new Vector3(x + additionalPos.x, spawnPositionBounds.Bounds.max.y, z + additionalPos.y);
                    // A candidate survives only if every corner ray hits a non-trigger collider,
                    // on any layer, within 1.1 units straight down.
                    if (GetRayPoints(new Bounds(p, CollectibleSize)).All(r =>
                            Physics.Raycast(r, Vector3.down, CollectibleSize.y * 2f, ~0, QueryTriggerInteraction.Ignore)))
                        points.Add(p);
                }
            SpawnPositions = points.ToArray();
        }

        private static Vector3[] GetRayPoints(Bounds b)
        {
            // The four top-face corners, all at max Y: (max x, max z), (min x, min z), (min x, max
            // z) and (max x, min z).
            return new[] { b.max, new Vector3(b.min.x, b.max.y, b.min.z), new Vector3(b.min.x, b.max.y, b.max.z), new Vector3(b.max.x, b.max.y, b.min.z) };
        }
    }
}
