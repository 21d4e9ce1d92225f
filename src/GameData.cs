/*
 * Singleton set in Awake; Cash searches the scene for a CoinManager on every read and returns its
 * coin value.
 */
using UnityEngine;

public class GameData : MonoBehaviour
{
    public static GameData Instance { get; private set; }

    public static int Cash => FindObjectOfType<CoinManager>().GetCoinValue();

    private void Awake()
    {
        Instance = this;
    }
}
