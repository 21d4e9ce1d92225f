/*
 * Sound identifiers. SoundManager posts each member's name as a Wwise event, so the names must
 * match the events.
 */
namespace VELMELIX.Sound
{
    public enum SoundConstant
    {
        Success
    }
}
