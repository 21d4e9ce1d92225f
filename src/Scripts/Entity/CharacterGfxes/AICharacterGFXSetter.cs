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

        protected override void UnlockManagerOnOnSaveDataHandled(int arg1, int arg2, int arg3)
        {
        }

        private void UseRandomUpToTheme(int arg1)
        {
        }
    }
}
