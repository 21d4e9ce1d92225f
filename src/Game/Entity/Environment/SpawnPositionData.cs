using System;

namespace VELMELIX.DataHolders.Spawners
{
    [Serializable]
    public class SpawnPositionData
    {
    }
}
