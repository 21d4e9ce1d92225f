/*
 * Public static Action field; as a plain field, any code can overwrite or invoke it.
 */
using System;

namespace VELMELIX.Actions.Events.Environment.LevelEnd
{
    public static class EliminationEvents
    {
        public static Action OnEliminated;
    }
}
