/*
 * Gives the player the selected skin. Every skin change, and every save-data load, sets the same
 * variant index on each Gfx.
 */
using System;
using VELMELIX.Entity.Collectibles;
using VELMELIX.Utility;
using Random = UnityEngine.Random;

namespace VELMELIX.Entity.CharacterGfxes
{
    public class PlayerCharacterGFXSetter : CharacterGFXSetter
    {
        protected override void SkinObjectOnOnSkinChange(int obj, SkinType type)
        {
            foreach (var gfx in Gfxes)
            {
                gfx.SetActive(obj);
            }
        }

        protected override void UnlockManagerOnOnSaveDataHandled(int arg1, int arg2)
        {
            // The first save-data argument is treated as the variant index, paired with the last
            // skin type.
            SkinObjectOnOnSkinChange(arg1, UnlockManager.lastType);
        }
    }
}
