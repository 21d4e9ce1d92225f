/*
 * Contract to play a one-shot sound chosen by SoundConstant.
 */
namespace VELMELIX.Sound
{
    public interface ISoundManager
    {
        void PlayOneShot(SoundConstant sound);
    }
}
