using System;

namespace VELMELIX.DataHolders.Spawners
{
    [Serializable]
    public abstract class SpawnPositionBoundsBase
    {
    }
}
