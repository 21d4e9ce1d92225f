/*
 * Singleton set in Awake; PlayCoinTick posts the Wwise CoinTick event on this GameObject.
 */
using UnityEngine;

public class OtherSoundManager : MonoBehaviour
{
    public static OtherSoundManager Instance { get; private set; }

    private void Awake()
    {
        Instance = this;
    }

    public void PlayCoinTick()
    {
        AkSoundEngine.PostEvent("CoinTick", gameObject);
    }
}
