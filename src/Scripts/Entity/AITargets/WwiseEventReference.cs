/*
 * ScriptableObject asset holding a serialized Wwise event id, readable through Id.
 */
using UnityEngine;

namespace VELMELIX.Entity.AITargets
{
    public class WwiseEventReference : ScriptableObject
    {
        [SerializeField] private uint id;

        public uint Id => id;
    }
}
