/*
 * End-of-level results; Perfection is the only value.
 */
namespace VELMELIX.Entity.Environment.LevelEnd
{
    public enum EndResult
    {
        Perfection
    }
}
