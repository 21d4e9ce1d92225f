/*
 * Spawns the collectibles of a bonus stage on top of the shared spawning in
 * CollectibleSpawnerBase, and turns itself off when the bonus timer finishes. Init hands the
 * chosen skin index to each holder that is a BonusCollectiblePositionHolder, then SpawnOnStart
 * fills holders in order of depth.
 */
using System.Linq;
using VELMELIX.Entity.Environment;
using VELMELIX.Managers;
using TMPro;
using UnityEngine;

namespace VELMELIX.Entity.Collectibles
{
    public class BonusCollectibleSpawner : CollectibleSpawnerBase
    {
        protected override void Init()
        {
            base.Init();
        
            foreach (var holder in Holders)
            {
                var h = holder as BonusCollectiblePositionHolder;
                if(h == null)
                    continue;
                
                h.Setup(CollectibleSkinIndex);
            }
        }

        protected override void SpawnOnStart()
        {
            // Sorting by z makes index 0 the holder with the lowest z. With BonusCapacity[0] of 3
            // and five holders, holder 0 gets a randomly placed collectible, holders 1 and 2 get
            // one pinned to the holder, and holders 3 and 4 get none here.
            var holders = Holders.OrderBy(h => h.Position.z).ToArray();
            
            for (var i = 0; i < holders.Length; i++)
            {
                var holder = holders[i];

                var m = ResourceManager.GetAtlas(holder.CollectibleSkinIndex, PlayerValueManager.Stage, CharacterType.Player);
                
                if (i == 0)
                    SpawnCollectible(holder.Position, m, 0, false);
                else
                {
                    if (i < CharacterValueManager.BonusStageList[PlayerValueManager.PlayerAi + PlayerValueManager.Stage].BonusCapacity[0])
                        SpawnCollectible(holder.Position, m, 0, true);
                }

                // Every holder also gets one randomly placed collectible with a randomly picked
                // skin atlas.
                m = ResourceManager.GetAtlas(Random.Range(0, CharacterValueManager.CollectibleSkinCount), PlayerValueManager.Stage, CharacterType.Player);
                
                SpawnCollectible(holder.Position, m, holder.CollectibleSkinIndex + 1, false);
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            UIBonusTimer.Instance.OnTimerFinished += UIBonusTimerOnOnTimerFinished;
        }
        
        private void UIBonusTimerOnOnTimerFinished()
        {
            // Deactivating runs OnDisable, which unhooks this handler from the timer.
            gameObject.SetActive(false);
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            UIBonusTimer.Instance.OnTimerFinished -= UIBonusTimerOnOnTimerFinished;
        }
    }
}
