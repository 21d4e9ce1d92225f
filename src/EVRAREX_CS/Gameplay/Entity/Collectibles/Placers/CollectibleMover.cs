using System;
using UnityEngine;

namespace VELMELIX.Entity
{
    public class CollectibleMover
    {
        public event Action OnTargetLerpEnd;

        public void LerpWhileDistance(Vector3 target)
        {
        }
    }
}
