/*
 * Interface with no members; implementing it adds no obligations.
 */
namespace VELMELIX
{
    public interface IColorReceiver
    {
    }
}
