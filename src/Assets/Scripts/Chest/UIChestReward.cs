/*
 * Reward display under one opened chest: it shows the coin amount, pulses the coin icon, brings up
 * the reward popup, and pays out the coins once all keys are used. Each enabled instance listens
 * for OnKeysFinished, so every opened chest credits its own coinAmount to CoinManager one second
 * after the keys run out.
 */
using System;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIChestReward : MonoBehaviour
{
    [SerializeField] private Image coinIcon;
    [SerializeField] private TextMeshProUGUI coinAmountText;
    public int coinAmount { get; private set; }
    [SerializeField] private Image collectibleIcon;

    [SerializeField] private UIChestRewardPopup chestRewardPopup;
    [SerializeField] private ChestManager chestManager;

    private void OnEnable()
    {
        chestManager.OnKeysFinished += OnKeysFinished;
        if (coinIcon.gameObject.activeSelf)
        {
            coinIcon.transform.localScale = Vector3.one * 0.1f;
            coinIcon.transform.localScale = Vector3.one;
        }
        else
        {
            collectibleIcon.transform.localScale = Vector3.one * 0.1f;
            collectibleIcon.transform.localScale = Vector3.one;
        }
    }

    private void OnDisable()
    {
        chestManager.OnKeysFinished -= OnKeysFinished;
    }

    private void OnKeysFinished()
    {
        // Unsubscribed on the first call so the coins are paid only once.
        chestManager.OnKeysFinished -= OnKeysFinished;
        StartCoroutine(WaitForGetCoins());
    }
    
    private IEnumerator WaitForGetCoins()
    {
        yield return new WaitForSeconds(1f);
        chestRewardPopup.gameObject.SetActive(false);
        // CoinManager is looked up in the scene at payout time.
        FindObjectOfType<CoinManager>().AddCoin(coinAmount);
    }

    public void SetReward(Reward reward)
    {
        // Only coin rewards are handled, and any other type throws.
        switch (reward.Type)
        {
            case RewardType.Coin:
                coinIcon.gameObject.SetActive(true);
                coinAmountText.gameObject.SetActive(true);
                collectibleIcon.gameObject.SetActive(false);
                coinAmount = reward.CoinAmount;
                coinAmountText.text = "+" + coinAmount;
                // After 0.45 s the icon scales to 1.6 over 0.15 s and back, looping twice, and the
                // popup opens 0.1 s later.
                this.StartDelayedAction(0.45f, () =>
                {
                    coinIcon.transform.LeanScale(Vector3.one * 1.6f, 0.15f)
                        .setLoopPingPong(2)
                        .setOnComplete(() => StartCoroutine(ShowPopup()));
                });
                break;
            default:
                throw new Exception("Case not exist for type >>>" + reward.Type);
        }
    }

    private IEnumerator ShowPopup()
    {
        yield return new WaitForSeconds(.1f);
        
        chestRewardPopup.gameObject.SetActive(true);
        chestRewardPopup.SetRewardIcon(coinIcon.sprite);
        chestRewardPopup.AnimatePopup();
    }
}
