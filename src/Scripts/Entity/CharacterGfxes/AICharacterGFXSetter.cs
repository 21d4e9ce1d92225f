/*
 * Gives AI characters a look that follows the saved theme rather than the chosen skin. When save
 * data is handled, only the Gfx whose Index equals the current theme stays active. Each Gfx also
 * picks a random child variant.
 */
using System;
using VELMELIX.Entity.Collectibles;
using VELMELIX.Utility;
using UnityEngine;
using Random = UnityEngine.Random;

namespace VELMELIX.Entity.CharacterGfxes
{
    public class AICharacterGFXSetter : CharacterGFXSetter
    {
        protected override void Awake()
        {
            base.Awake();
        }

        protected override void SkinObjectOnOnSkinChange(int obj, SkinType type)
        {
        }

        protected override void UnlockManagerOnOnSaveDataHandled(int arg1, int arg2)
        {
            UseRandomUpToTheme(Save.SaveSystem.CurrentThemeIndex);
        }

        private void UseRandomUpToTheme(int arg1)
        {
            foreach (var gfx in Gfxes)
            {
                gfx.gameObject.SetActive(gfx.Index == arg1);
                // The integer Random.Range excludes its upper bound, so any child from 0 to
                // childCount - 1 can be picked. Hidden Gfxes are given a variant as well.
                gfx.SetActive(Random.Range(0, gfx.Parent.childCount));
            }
        }
    }
}
