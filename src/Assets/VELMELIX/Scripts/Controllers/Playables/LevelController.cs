/*
 * Static stage table and the current level number from the save system.
 */
using VELMELIX.Save;

namespace VELMELIX.Controllers.Playables
{
    public static class LevelController
    {
        /// <summary>
        /// Parallel to STAGE_DURATIONS: stage 3 is Wheelable and lasts 8 seconds, like every other
        /// stage.
        /// </summary>
        public static PlayerStageType[] STAGE_LIST = { PlayerStageType.Walkable, PlayerStageType.Walkable, PlayerStageType.Walkable, PlayerStageType.Wheelable };
        public static float[] STAGE_DURATIONS = { 8f, 8f, 8f, 8f };

        public static int Level => SaveSystem.Level;
    }
}
