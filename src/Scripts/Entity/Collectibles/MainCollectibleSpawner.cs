/*
 * Spawner for the main stage. Beyond the shared base behaviour, it spawns bonus-item collectibles
 * for each active AI character, and it keeps the shared collectible dictionary in step with level
 * events. A fall at the level end removes one collectible per given color. A character changing
 * stage removes a random collectible at the matching holder, can spawn a replacement there, and
 * reskins the collectibles the character is carrying.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VELMELIX.Entity.Collectibles.Collectors;
using VELMELIX.Entity.Environment;
using VELMELIX.Entity.Environment.LevelEnd;
using VELMELIX.Entity.Inputs;
using VELMELIX.Entity.Passables;
using VELMELIX.Managers;
using UnityEngine;
using Random = UnityEngine.Random;

namespace VELMELIX.Entity.Collectibles
{
    public class MainCollectibleSpawner : CollectibleSpawnerBase
    {
        protected override void Init()
        {
            base.Init();

            foreach (var holder in Holders)
            {
                var h = holder as CollectiblePositionHolder;
                if(h == null)
                    continue;
                
                h.Setup(CollectibleSkinIndex);
            }
        }

        protected override void SpawnOnStart()
        {
            //bonus items
            foreach (AICharacterCollectibleHandler h in AICharacterCollectibleHandler.Instances)
            {
                foreach (var b in h.Bonuses)
                {
                    // The index is 1 when the handler's Sost.Item2 is true and 2 otherwise, and
                    // each collectible is pinned at the bonus item's position.
                    SpawnCollectible(b.transform.position, ResourceManager.GetAtlass(b.Sost, BonusItem.Type.Collectible), h.Sost.Item2 ? 1 : 2, true);
                }
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            AILevelEndBehaviour.OnDestroyFromFall += AILevelEndBehaviourOnOnDestroyFromFall;
            CharacterPassableHandler.OnCharacterStageChange += CharacterCollectibleHandlerOnCharacterStageChange;
        }

        private void AILevelEndBehaviourOnOnDestroyFromFall(Color arg1, Color arg2)
        {
            // Collectibles with a CollectibleCount of 1 are never chosen. Only the first match in
            // dictionary enumeration order goes.
            var c1 = _collectibles
                 .Where(pair => pair.Key.Equals(arg1) && pair.Key.CollectibleCount != 1)
                 .Select(pair => pair.Key)
                 .FirstOrDefault();

            if(c1 != null)
            {
                Destroy(c1.gameObject);
                // Removing right away keeps the dictionary and BallCount current, because Unity's
                // Destroy only takes effect later in the frame.
                _collectibles.Remove(c1);
            }
            
            
            var c2 = _collectibles
                 .Where(pair => pair.Key.Equals(arg2) && pair.Key.CollectibleCount != 1)
                 .Select(pair => pair.Key)
                 .FirstOrDefault();

            if (c2 != null)
            {
                Destroy(c2.gameObject);
                _collectibles.Remove(c2);
            }
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            AILevelEndBehaviour.OnDestroyFromFall -= AILevelEndBehaviourOnOnDestroyFromFall;
            CharacterPassableHandler.OnCharacterStageChange -= CharacterCollectibleHandlerOnCharacterStageChange;
        }

        private void CharacterCollectibleHandlerOnCharacterStageChange(AtlasHolderSO arg1, ICollectiblePositionHolder arg2, bool shouldSpawn,
            List<ICollectible> onPlayer, int index)
        {
            // Matches collectibles whose stored holder-local position equals the holder's position
            // measured from the first child, leaving out those with a CollectibleCount of 1.
            var list = _collectibles
                .Where(kv => Equals(kv.Key.HolderLocalPosition, arg2?.Position - transform.GetChild(0).position) && kv.Key.CollectibleCount != 1)
                .Select(kv => kv.Key)
                .ToList();
            
            if (list.Count > 0)
            {
                // If several match, one of them is chosen at random and removed.
                var toDestroy = list[Random.Range(0, list.Count)];
                Destroy(toDestroy.gameObject);
                _collectibles.Remove(toDestroy);
            }

            if (shouldSpawn && arg2 != null)
            {
                SpawnCollectible(arg2.Position, 
                    arg1, 
                    index, 
                    true);
            }

            foreach (var c in onPlayer)
            {
                // Each carried collectible takes the material at its own count from the new atlas.
                c.ChangeMaterial(arg1[c.CollectibleCount]);
            }
        }
    }
}
