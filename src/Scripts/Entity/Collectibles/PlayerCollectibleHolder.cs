/*
 * Player component that exposes its serialized collectible transform, spawner, color and flags
 * through read-only properties, and hands itself to the CharacterCollectibleHandler on the same
 * GameObject in Awake.
 */
using VELMELIX.Entity.Collectibles.Collectors;
using UnityEngine;

namespace VELMELIX.Entity.Collectibles
{
    public class PlayerCollectibleHolder : MonoBehaviour, ICollectibleHolder
    {
        /// <summary>
        /// One static PlacerInfo shared by every instance and scene; the property is get-only, so
        /// only its placer field ever changes.
        /// </summary>
        public static PlacerInfo FirstPlacer { get; } = new PlacerInfo();

        [SerializeField] private Transform collectibleTransform;
        [SerializeField] private CollectibleSpawnerBase spawner;
        [SerializeField] private Color color;
        [SerializeField] private int currentForceNum;
        [SerializeField] private bool isBull;
        [SerializeField] private bool trigger;

        public Transform CollectibleTransform => collectibleTransform;
        /// <summary>
        /// The serialized CollectibleSpawnerBase is returned through the ICollectibleSpawner
        /// interface.
        /// </summary>
        public ICollectibleSpawner Spawner => spawner;
        public Color Color => color;
        public int CurrentForceNum => currentForceNum;
        public bool IsBull => isBull;
        public bool Trigger => trigger;
        public int Layer => gameObject.layer;

        private void Awake()
        {
            // If the GameObject has no CharacterCollectibleHandler, this call throws.
            GetComponent<CharacterCollectibleHandler>().SetHolder(this);
        }
    }
}
