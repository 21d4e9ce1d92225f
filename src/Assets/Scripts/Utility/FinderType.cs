/*
 * Enum of two finder modes: Normal and RubberBanding.
 */
namespace VELMELIX.Utility
{
    public enum FinderType
    {
        Normal,
        RubberBanding
    }
}
