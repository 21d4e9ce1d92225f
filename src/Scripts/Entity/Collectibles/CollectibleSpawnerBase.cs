/*
 * Shared base for collectible spawners: it places collectibles under the first child transform and
 * tracks every live one in a static dictionary. Awake gathers the position holders and picks a
 * random skin index. When GameManager.Playable fires, Init runs first, then each holder gets its
 * extra collectibles, then the subclass's SpawnOnStart. After that, skin-change and save-data
 * events overwrite CollectibleSkinIndex. BallCount reads the dictionary, and OnCollectibleDestroy
 * removes entries from it as collectibles report destruction.
 */
using System.Collections.Generic;
using System.Linq;
using VELMELIX.Core;
using VELMELIX.Entity.Environment;
using VELMELIX.Managers;
using UnityEngine;
using Random = UnityEngine.Random;

namespace VELMELIX.Entity.Collectibles
{
    public abstract class CollectibleSpawnerBase : MonoBehaviour, ICollectibleSpawner
    {
        /// <summary>
        /// Static, so all spawners share one dictionary, and each spawner's Awake replaces it with
        /// an empty one.
        /// </summary>
        protected static Dictionary<ICollectible, Material> _collectibles;
        protected ICollectiblePositionHolder[] Holders;

        private Transform collectibleHolderParent;
        protected int CollectibleSkinIndex;

        protected static int PlayerBallCountForEachStage { get; set; }

        public static int BallCount
        {
            get
            {
                return _collectibles.Count;
            }
        }

        public GameObject prefab;

        private void Awake()
        {
            collectibleHolderParent = transform.GetChild(0);
            Holders = collectibleHolderParent.GetComponentsInChildren<CollectiblePositionHolder>();
            CollectibleSkinIndex = Random.Range(0, CharacterValueManager.CollectibleSkinCount);

            _collectibles = new Dictionary<ICollectible, Material>();
            PlayerBallCountForEachStage = 0;
        }

        protected virtual void Init()
        {
            var area = FindObjectOfType<CollectibleSpawnAreaBase>();
            // With no spawn area in the scene, the per-player count is 0, so
            // SpawnCollectiblesForAPlayer spawns nothing.
            PlayerBallCountForEachStage = area ? area.CollectibleCountForEachPlayer : 0;
        }

        protected abstract void SpawnOnStart();

        protected virtual void OnEnable()
        {
            GameManager.Playable += GameManagerOnPlayable;
            UnlockManager.OnSaveDataHandled += OnSaveDataHandled;
        }

        private void GameManagerOnPlayable()
        {
            Init();

            var m = CharacterValueManager.CollectibleManagerSo.PlayerValue[CollectibleSkinIndex];

            foreach (var holder in Holders)
            {
                // Every holder uses the material set chosen once above from the current skin
                // index, but is named with its own skin index plus one.
                SpawnCollectiblesForAPlayer(m, holder, holder.CollectibleSkinIndex + 1);
            }

            SpawnOnStart();

            // Subscribed only once play starts, so skin changes before that do not reach this
            // handler.
            PoolEntity.Instance.OnCollectibleChange += CollectableObjectOnOnCollectibleChange;
        }

        private void OnSaveDataHandled(int j, int k)
        {
            CollectibleSkinIndex = k;
        }
        
        private void CollectableObjectOnOnCollectibleChange(int obj)
        {
            CollectibleSkinIndex = obj;
        }

        protected virtual void OnDisable()
        {
            GameManager.Playable -= GameManagerOnPlayable;
            UnlockManager.OnSaveDataHandled -= OnSaveDataHandled;

            PoolEntity.Instance.OnCollectibleChange -= CollectableObjectOnOnCollectibleChange;
        }

        public static void OnCollectibleDestroy(ICollectible c)
        {
            _collectibles.Remove(c);
        }

        protected void SpawnCollectiblesForAPlayer(AtlasHolderSO m, ICollectiblePositionHolder holder, int index)
        {
            // Enumerable.Range(1, n) yields n items, so a per-player count of 4 spawns 3
            // collectibles, and a count of 0 or 1 spawns none.
            foreach (var _ in Enumerable.Range(1, Mathf.Max(0, PlayerBallCountForEachStage - 1)))
            {
                SpawnCollectible(holder.Position, m, index, false);
            }
        }

        /// <summary>
        /// The object is created at a random x and z inside the atlas bounds, keeping the given y.
        /// With holdStartPosition set, it is then moved back to the given position.
        /// </summary>
        public void SpawnCollectible(Vector3 pos, AtlasHolderSO m, int index, bool holdStartPosition)
        {
            var startPosition = pos;
            pos = new Vector3(
                Random.Range(m.BoundLeftAndRight.x, m.BoundLeftAndRight.y),
                pos.y,
                Random.Range(m.BoundUpAndDown.x, m.BoundUpAndDown.y)
            );

            var go = Instantiate(prefab, pos, Quaternion.identity, collectibleHolderParent);

            if (holdStartPosition)
                pos = startPosition;

            var ai = go.GetComponent<AICollectibleMover>();

            go.transform.position = pos;
            ai.enabled = true;

            go.name = index.ToString();

            var c = go.GetComponent<Collectible>();
            c.OnDestroyed += OnCollectibleDestroy;
            // The shown material uses index CollectibleCount, while the dictionary stores the
            // entry one below it.
            c.ChangeMaterial(m[c.CollectibleCount]);
            _collectibles.Add(c, m[c.CollectibleCount - 1]);
        }

        public GameObject SpawnCollectible()
        {
            return Instantiate(prefab, collectibleHolderParent);
        }
    }
}
