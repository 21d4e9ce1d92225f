/*
 * Empty marker interface for chest unlockers.
 */
namespace VELMELIX.Entity.Ads
{
    public interface IChestUnlocker
    {
    }
}
