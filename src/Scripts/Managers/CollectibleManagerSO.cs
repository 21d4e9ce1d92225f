/*
 * ScriptableObject listing AtlasHolderSO assets in PlayerValue.
 */
using UnityEngine;

namespace VELMELIX.Managers
{
    public class CollectibleManagerSO : ScriptableObject
    {
        public AtlasHolderSO[] PlayerValue;
    }
}
