/*
 * Abstract serializable base for spawn settings. Unity serializes the shrink field but not the
 * Bounds property, so Bounds must be assigned in code.
 */
using System;
using UnityEngine;

namespace VELMELIX.DataHolders.Spawners
{
    [Serializable]
    public abstract class SpawnPositionBoundsBase
    {
        public Vector3 shrink;

        public Bounds Bounds { get; set; }
    }
}
