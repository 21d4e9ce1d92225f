namespace VELMELIX.Utility
{
    public enum FinderType
    {
        RubberBanding
    }
}
