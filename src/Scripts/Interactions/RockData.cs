/*
 * Serializable data holding one convex flag, false by default.
 */
using System;

namespace VELMELIX.Interactions
{
    [Serializable]
    public class RockData
    {
        public bool convex;
    }
}
