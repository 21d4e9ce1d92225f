namespace VELMELIX.Core
{
    public interface IReusable
    {
    }
}
