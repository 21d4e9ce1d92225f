/*
 * Serializable stage entry holding an array of bonus capacities.
 */
using System;

namespace VELMELIX.Managers
{
    [Serializable]
    public class BonusStage
    {
        public int[] BonusCapacity;
    }
}
