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
        }

        public Vector3 NextCollectibleSpawnPosition { get; }

        protected Bounds GetShrinkedBounds(SpawnPositionBoundsBase boundsBase)
        {
            return new Bounds();
        }

        private Vector3 Shrink(Vector3 bound, SpawnPositionBoundsBase spawnPositionBounds, bool max = true)
        {
            return default(Vector3);
        }

        protected virtual void OnDrawGizmos()
        {
        }

        private void GetCollectiblePositions()
        {
        }

        public int CollectibleSkinIndex { get; protected set; }
        public Vector3 Position => transform.position;
    }
}
