using System;
using JetBrains.Annotations;
using UnityEngine;

namespace VELMELIX.Entity.AITargets
{
    public abstract class AITarget : MonoBehaviour, IAITarget
    {
        [SerializeField] protected Transform[] targets;

        public enum Type
        {
            Collectible,
            Passable,
            Character
        }

        protected Type type;

        [CanBeNull] public Vector3[] TargetPositions => null;

        public Transform targetRoot => null;
        public Type TargetType => type;
    }
}
