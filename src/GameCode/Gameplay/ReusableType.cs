namespace VELMELIX.Core
{
    public enum ReusableType
    {
    }
}
