/*
 * Serializable level data holding a single level number.
 */
using System;

namespace VELMELIX.Entity.Environment.LevelEnd
{
    [Serializable]
    public class LevelData
    {
        public int level;
    }
}
