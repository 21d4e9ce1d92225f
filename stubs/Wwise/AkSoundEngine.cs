// Stand-in for Wwise: PostEvent is logged; no sound bank is loaded, so no sound plays (playing id 0).
using UnityEngine;

public static class AkSoundEngine
{
    public static uint PostEvent(uint eventId, GameObject gameObject)
    {
        Debug.Log($"AkSoundEngine.PostEvent({eventId}, {gameObject.name})");
        return 0;
    }

    public static uint PostEvent(string eventName, GameObject gameObject)
    {
        Debug.Log($"AkSoundEngine.PostEvent({eventName}, {gameObject.name})");
        return 0;
    }
}
