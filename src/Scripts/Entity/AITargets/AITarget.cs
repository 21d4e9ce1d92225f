/*
 * Marks a scene object as a goal for AI characters and exposes the points to head for, its kind
 * and its sound. Subclasses fill the type and targets in Awake. A counter records how many local
 * runners are heading here.
 */
using System;
using JetBrains.Annotations;
using VELMELIX.Entity.Passables;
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

        /// <summary>
        /// Builds a new array of world positions on every read. It returns null when no targets are
        /// assigned.
        /// </summary>
        [CanBeNull] public Vector3[] TargetPositions => targets == null ? null : Array.ConvertAll(targets, t => t.position);

        public Transform targetRoot => transform;
        public Type TargetType => type;

        [SerializeField] private WwiseEventReference eventSound;

        public bool to;

        public Transform Transform => transform;
        public WwiseEventReference EventSound => eventSound;
        /// <summary>
        /// Searches the parents again on every access.
        /// </summary>
        public IPassable Passable => GetComponentInParent<IPassable>();

        public int LocalRunningToTargetCount { get; private set; }
        /// <summary>
        /// Increase and decrease calls must be paired. Extra decreases push the count below zero,
        /// and IsRunning then reads false.
        /// </summary>
        public bool IsRunning => LocalRunningToTargetCount > 0;

        public void LocalIncreaseRun() => LocalRunningToTargetCount++;

        public void LocalDecreaseRun() => LocalRunningToTargetCount--;
    }
}
