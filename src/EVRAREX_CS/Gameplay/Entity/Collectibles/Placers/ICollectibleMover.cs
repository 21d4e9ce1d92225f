using System;
using UnityEngine;

namespace VELMELIX.Entity
{
    public interface ICollectibleMover
    {
        event Action OnTargetLerpEnd;
        void LerpWhileDistance(Vector3 target);
    }
}
