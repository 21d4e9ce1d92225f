/*
 * Plain class holding a settable IColorReceiver reference.
 */
namespace VELMELIX.Entity.Collectibles.Collectors
{
    public class CollectorParent
    {
        public IColorReceiver ColorReceiver { get; set; }
    }
}
