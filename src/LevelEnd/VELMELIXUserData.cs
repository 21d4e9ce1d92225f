/*
 * Static, in-memory holder for the current stage number; nothing here saves it.
 */
namespace VELMELIX.Data
{
    public static class VELMELIXUserData
    {
        public static int CurrentStage { get; set; }
    }
}
