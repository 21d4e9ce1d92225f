/*
 * Plays a sound by posting the SoundConstant's name as a Wwise event on this GameObject.
 */
using UnityEngine;

namespace VELMELIX.Sound
{
    public class SoundManager : MonoBehaviour, ISoundManager
    {
        public void PlayOneShot(SoundConstant sound) => AkSoundEngine.PostEvent(sound.ToString(), gameObject);
    }
}
