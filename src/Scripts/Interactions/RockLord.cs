/*
 * Serializable wrapper holding one RockData, created by its field initializer.
 */
using System;

namespace VELMELIX.Interactions
{
    [Serializable]
    public class RockLord
    {
        public RockData dataRef = new RockData();
    }
}
