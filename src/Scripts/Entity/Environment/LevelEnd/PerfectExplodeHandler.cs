/*
 * Public static Action field that takes an EndResult and a flag; any code may assign it.
 */
using System;

namespace VELMELIX.Entity.Environment.LevelEnd
{
    public static class PerfectExplodeHandler
    {
        public static Action<EndResult, bool> OnEnd;
    }
}
