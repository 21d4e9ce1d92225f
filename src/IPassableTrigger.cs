/*
 * Exposes the PassableInformation that belongs to a trigger.
 */
namespace VELMELIX.Entity.Passables
{
    public interface IPassableTrigger
    {
        PassableInformation PassableInformation { get; }
    }
}
