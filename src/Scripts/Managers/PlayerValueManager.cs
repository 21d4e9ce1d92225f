/*
 * Static global integers for PlayerAi and Stage, both starting at 0.
 */
namespace VELMELIX.Managers
{
    public static class PlayerValueManager
    {
        public static int PlayerAi { get; set; }
        public static int Stage { get; set; }
    }
}
