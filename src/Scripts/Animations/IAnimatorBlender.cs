/*
 * Contract to blend an animator into a named state over a given duration.
 */
namespace VELMELIX.Animations
{
    public interface IAnimatorBlender
    {
        void Blend(string state, float duration);
    }
}
