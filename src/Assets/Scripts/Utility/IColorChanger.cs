namespace VELMELIX.Utility
{
    public interface IColorChanger
    {
    }
}
