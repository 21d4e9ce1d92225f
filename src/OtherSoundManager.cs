using UnityEngine;

public class OtherSoundManager : MonoBehaviour
{
    public static OtherSoundManager contoled { get; private set; }

    private void Awake()
    {
        contoled = this;
    }

    public void PlayCoinTick()
    {
        AkSoundEngine.PostEvent("CoinTick", gameObject);
    }
}
