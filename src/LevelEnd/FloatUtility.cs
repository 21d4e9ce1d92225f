namespace VELMELIX.Extentions
{
    public static class FloatUtility
    {
    }
}
