/*
 * Serializable holder for an array of spawn positions, editable through its public field.
 */
using System;
using UnityEngine;

namespace VELMELIX.DataHolders.Spawners
{
    [Serializable]
    public class SpawnPositionData
    {
        public Vector3[] Positions;
    }
}
