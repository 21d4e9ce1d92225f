/*
 * Serializable spawn settings that add X and Z increase values, both defaulting to 1.
 */
using System;

namespace VELMELIX.DataHolders.Spawners
{
    [Serializable]
    public class RaySpawnPositionBounds : SpawnPositionBoundsBase
    {
        public float xIncrease = 1f;
        public float zIncrease = 1f;
    }
}
