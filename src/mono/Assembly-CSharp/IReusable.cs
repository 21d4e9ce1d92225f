/*
 * Interface with one method, Reuse.
 */
namespace VELMELIX.Core
{
    public interface IReusable
    {
        void Reuse();
    }
}
