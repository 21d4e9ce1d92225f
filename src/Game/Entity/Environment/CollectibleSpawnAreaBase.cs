/*
 * Base for areas that hand out collectible spawn points. Awake finds the child bound holder and
 * lets the subclass build a position generator in GenerateData. It then stores the generator's
 * points in this object's local space, and NextCollectibleSpawnPosition cycles through them in
 * world space. GenerateData must set _spawnPositionGenerator, because the next step in Awake reads
 * it.
 */
using VELMELIX.DataHolders.Spawners;
using VELMELIX.Entity.Collectibles;
using UnityEngine;

namespace VELMELIX.Entity.Environment
{
    public abstract class CollectibleSpawnAreaBase : MonoBehaviour, ICollectiblePositionHolder
    {
        private int _currentSpawnPositionIndex;
        public int CollectibleCountForEachPlayer { get; private set; }
        public int StageIndex { get; private set; }
        public int maxPlayerCount { get; }
        public SpawnPositionGeneratorBase _spawnPositionGenerator { get; protected set; }

        [SerializeField]
        private int maxSpawnPositionDataCount;
        [SerializeField]
        private int collectibleCountForEachPlayer;

        private SpawnPositionData[] CollectiblePositions;
        protected IBoundHolder BoundHolder;
        private int currentSpawnPositionData;
        public abstract void GenerateData();
        protected virtual void Awake()
        {
            BoundHolder = GetComponentInChildren<IBoundHolder>();
            CollectibleCountForEachPlayer = collectibleCountForEachPlayer;
            GenerateData();
            GetCollectiblePositions();
        }

        /// <summary>
        /// Each read advances the index and wraps by modulo: with 3 points, reads 0 to 4 return
        /// points 0,1,2,0,1. Points go back through the current transform, so they follow the area
        /// if it has moved. An empty point list makes the modulo throw DivideByZeroException.
        /// </summary>
        public Vector3 NextCollectibleSpawnPosition
        {
            get
            {
                var positions = CollectiblePositions[currentSpawnPositionData].Positions;
                return transform.TransformPoint(positions[_currentSpawnPositionIndex++ % positions.Length]);
            }
        }

        /// <summary>
        /// Moves min up and max down by the shrink vector on each axis. For example, min (0,0,0),
        /// max (10,2,10) and shrink (1,0,1) give (1,0,1) to (9,2,9).
        /// </summary>
        protected Bounds GetShrinkedBounds(SpawnPositionBoundsBase boundsBase)
        {
            var bounds = BoundHolder.GenerateBounds();
            bounds.SetMinMax(Shrink(bounds.min, boundsBase, false), Shrink(bounds.max, boundsBase));
            return bounds;
        }

        private Vector3 Shrink(Vector3 bound, SpawnPositionBoundsBase spawnPositionBounds, bool max = true)
        {
            return max ? bound - spawnPositionBounds.shrink : bound + spawnPositionBounds.shrink;
        }

        protected virtual void OnDrawGizmos()
        {
        }

        /// <summary>
        /// Points are stored relative to this transform, which lets the getter re-project them
        /// later.
        /// </summary>
        private void GetCollectiblePositions()
        {
            CollectiblePositions = new[] { new SpawnPositionData { Positions = _spawnPositionGenerator.GetLocalSpawnPositions(transform) } };
        }

        public int CollectibleSkinIndex { get; protected set; }
        public Vector3 Position => transform.position;
    }
}
