namespace VELMELIX.Entity.Ads
{
using Data;
using UnityEngine;

public class KeyHandler : MonoBehaviour
{
    [SerializeField]
    private GameObject chestPrefab;
    private int keyCount;

    private void Awake()
    {
    }

    private void UnlockRandomIfNeeded()
    {
    }

    private void OnKeyTook()
    {
    }
}
}
