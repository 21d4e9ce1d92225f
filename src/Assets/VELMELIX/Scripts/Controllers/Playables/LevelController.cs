using VELMELIX.Save;

namespace VELMELIX.Controllers.Playables
{
    public static class LevelController
    {
        public static PlayerStageType[] STAGE_LIST = { };
        public static float[] STAGE_DURATIONS = { };

        public static int Level => SaveSystem.Level;
    }
}
