/*
 * Interface for effects that can be played and stopped.
 */
namespace VELMELIX.Entity.Effects
{
    public interface IEffect
    {
        void Play();
        void Stop();
    }
}
