/*
 * Static access to bonus stages and the collectible manager asset, whose PlayerValue length gives
 * the skin count.
 */
using UnityEngine;

namespace VELMELIX.Managers
{
    public static class CharacterValueManager
    {
        public static BonusStage[] BonusStageList { get; set; }
        /// <summary>
        /// If Resources/CollectibleManager holds no such asset, [0] throws during type
        /// initialization.
        /// </summary>
        public static CollectibleManagerSO CollectibleManagerSo { get; } = Resources.LoadAll<CollectibleManagerSO>("CollectibleManager")[0];
        public static int CollectibleSkinCount => CollectibleManagerSo.PlayerValue.Length;
    }
}
