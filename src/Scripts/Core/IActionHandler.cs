namespace VELMELIX.Core
{
    public interface IActionHandler
    {
    }
}
