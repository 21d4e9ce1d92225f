namespace VELMELIX.Entity.Ads
{
using DataHolders;
using DG.Tweening;
using VELMELIX.UI;
using System.Collections;
using TMPro;
using UnityEngine;

public class CoinAnimation3D : MonoBehaviour
{
    private int coinAmount;
    [SerializeField]
    private float firstSpawnWait;
    [SerializeField]
    private float spawnWaitBetweenCoin;
    [SerializeField]
    private UICoin3D coinPrefab;
    [SerializeField]
    private int animatedCoinAmount;
    [SerializeField]
    private Transform target;
    [SerializeField]
    private float coinMoveSpeed;
    [SerializeField]
    private float coinStartMoveOffset;
    [SerializeField]
    private float maxRandomXOffet;
    [SerializeField]
    private float maxRandomYOffet;
    [SerializeField]
    private Camera camera;
    [SerializeField]
    private TextMeshProUGUI cashText;    
    [SerializeField]
    private UIEnd uiEnd;
    [SerializeField]
    private WinObjectHandler winObjectHandler;
    [SerializeField]
    private LossObjectHandler lossObjectHandler;
    private int currentCoins;
    private bool fromBonus;
    private bool noSwitchPanelAutomatic;
    private Coroutine textAnimationCoroutine;

    private void Awake()
    {
    }

    [ContextMenu("Spawn")]
    public void SetCoinAnimation(int coinAmount, bool fromBonus)
    {
    }

    private IEnumerator StartSpawning()
    {
        return null;
    }

    public void ChestCoinAnimation(TextMeshProUGUI cashText, int coinAmount)
    {
    }

    private void OnCoinArrived()
    {
    }

    private void CoinsFinished()
    {
    }

    private IEnumerator TextAnimation(int startCash, int finishCash)
    {
        return null;
    }

    private Vector3 OffsetRandom(Vector3 pos)
    {
        return default(Vector3);
    }

    private Vector3 GetRandomSpawnPos()
    {
        return default(Vector3);
    }
}
}
