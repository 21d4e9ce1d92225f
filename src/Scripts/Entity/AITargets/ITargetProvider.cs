/*
 * Exposes the IAITarget that an implementer currently provides.
 */
namespace VELMELIX.Entity.AITargets
{
    public interface ITargetProvider
    {
        IAITarget Target { get; }
    }
}
