/*
 * Serializable grid spawn settings: counts along X and Z, both defaulting to 1, plus a 2D start
 * offset.
 */
using System;
using UnityEngine;

namespace VELMELIX.DataHolders.Spawners
{
    [Serializable]
    public class GridSpawnPositionBounds : SpawnPositionBoundsBase
    {
        public int countOnX = 1;
        public int countOnZ = 1;
        public Vector2 additionalStartPosition;
    }
}
