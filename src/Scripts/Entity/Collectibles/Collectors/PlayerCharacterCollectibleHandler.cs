/*
 * Player version of the collectible stack. Items that are not ColorBalls are tweened onto the
 * stack, while ColorBalls go to the passable handler by index. Each normal pickup and each
 * placement is counted through PlayerGAHandler.
 */
using System;
using DG.Tweening;
using VELMELIX.Utility;
using Lofelt.NiceVibrations;
using MoreMountains.NiceVibrations;
using UnityEngine;
using Random = UnityEngine.Random;

namespace VELMELIX.Entity.Collectibles.Collectors
{
    public class PlayerCharacterCollectibleHandler : CharacterCollectibleHandler, IHapticHolder
    {
        protected override void Awake()
        {
            base.Awake();
        }

        public void HapticOnInteraction(int haviness) => MMVibrationManager.Haptic(HapticTypes.LightImpact, true, this);

        /// <summary>
        /// ColorBall items are neither parented nor moved here. They must carry a ColorCube so
        /// their ColorBallIndex can be read.
        /// </summary>
        protected override void GrabCollectible(ICollectible collectible, bool notr)
        {
            if (collectible.CollectibleType != CollectibleType.ColorBall)
            {
                collectible.transform.parent = transform;
                // Tweens over 0.15 s to the stack height, and the count already includes this
                // item, so a second item ends at 0.4.
                collectible.transform.DOLocalMove(new Vector3(0, 0.2f * _characterCollectibles.Count, 0), 0.15f, false);
                collectible.transform.localRotation = Quaternion.identity;
            }
            else
            {
                passableHandler.AllowTakenBallCount(
                    collectible.transform.gameObject.GetComponent<ColorCube>().ColorBallIndex);
            }

            // Items spawned with notr true skip both the collect count and CollectBehaviour.
            if (notr) return;
            PlayerGAHandler.IncreaseCollectCount();
            collectible.CollectBehaviour();
        }


        protected override void ReleaseCollectibleToPlacer(ICollectible currentCollectible)
        {
            currentCollectible.Drop();
            // Clearing the parent after Drop stops the placed item from moving with the character.
            currentCollectible.transform.parent = null;
            PlayerGAHandler.IncreasePlaceCount();
        }
    }
}
