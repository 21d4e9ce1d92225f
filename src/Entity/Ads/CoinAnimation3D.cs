/*
 * Plays a coin reward. After a delay it spawns a set number of coin objects near its own position
 * and tweens each one to a target. It counts a text label up from the currency read at the start
 * to that value plus the reward. The first coin to arrive starts the count, which lasts as long as
 * the whole spawn sequence. When the count ends, the win and loss objects are hidden, unless the
 * run began through ChestCoinAnimation, which only updates the label it is given.
 */
namespace VELMELIX.Entity.Ads
{
using DataHolders;
using DG.Tweening;
using VELMELIX.Controllers.Playables;
using VELMELIX.UI;
using System.Collections;
using TMPro;
using UnityEngine;

public class CoinAnimation3D : MonoBehaviour
{
    /// <summary>
    /// Amount added to the label; separate from animatedCoinAmount, which is only how many visual
    /// coins spawn.
    /// </summary>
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
        this.coinAmount = coinAmount;
        this.fromBonus = fromBonus;
        // The currency read here is the count's start value; the label ends at this value plus
        // coinAmount.
        currentCoins = CurrencyController.Currency;
        StartCoroutine(StartSpawning());
    }

    private IEnumerator StartSpawning()
    {
        yield return new WaitForSeconds(firstSpawnWait);
        for (int i = 0; i < animatedCoinAmount; i++)
        {
            UICoin3D coin = Instantiate(coinPrefab, OffsetRandom(GetRandomSpawnPos()), Quaternion.identity, transform);
            // Duration is distance divided by speed, so every coin moves at the same rate; for
            // example, 6 units at a speed of 12 takes 0.5 s.
            coin.transform.DOMove(target.position, Vector3.Distance(coin.transform.position, target.position) / coinMoveSpeed).OnComplete(() =>
            {
                Destroy(coin.gameObject);
                OnCoinArrived();
            });
            yield return new WaitForSeconds(spawnWaitBetweenCoin);
        }
    }

    public void ChestCoinAnimation(TextMeshProUGUI cashText, int coinAmount)
    {
        this.cashText = cashText;
        // CoinsFinished consumes this flag once, so only this run skips hiding the win and loss
        // objects.
        noSwitchPanelAutomatic = true;
        SetCoinAnimation(coinAmount, false);
    }

    private void OnCoinArrived()
    {
        // Only the first arrival starts the count; later arrivals see the running coroutine and do
        // nothing.
        if (textAnimationCoroutine == null)
            textAnimationCoroutine = StartCoroutine(TextAnimation(currentCoins, currentCoins + coinAmount));
    }

    private void CoinsFinished()
    {
        textAnimationCoroutine = null;
        if (noSwitchPanelAutomatic)
        {
            noSwitchPanelAutomatic = false;
            return;
        }
        if (winObjectHandler)
            winObjectHandler.gameObject.SetActive(false);
        if (lossObjectHandler)
            lossObjectHandler.gameObject.SetActive(false);
    }

    private IEnumerator TextAnimation(int startCash, int finishCash)
    {
        // Matches the length of the spawn loop; for example, 10 coins at 0.1 s each gives 1 s. A
        // zero duration skips straight to the final value.
        float duration = animatedCoinAmount * spawnWaitBetweenCoin;
        for (float t = 0f; t < duration; t += Time.deltaTime)
        {
            cashText.text = ((int)Mathf.Lerp(startCash, finishCash, t / duration)).ToString();
            yield return null;
        }
        // Sets the exact total, because the loop can stop before t/duration reaches 1.
        cashText.text = finishCash.ToString();
        CoinsFinished();
    }

    private Vector3 OffsetRandom(Vector3 pos)
    {
        return pos + new Vector3(Random.Range(-maxRandomXOffet, maxRandomXOffet), Random.Range(-maxRandomYOffet, maxRandomYOffet), 0f);
    }

    private Vector3 GetRandomSpawnPos()
    {
        // Casting the 2D point leaves z at 0, so spawns sit in the XY plane within
        // coinStartMoveOffset of this object.
        return transform.position + (Vector3)Random.insideUnitCircle * coinStartMoveOffset;
    }
}
}
