/*
 * Pays out and animates the end-of-level coin reward when an ad reward is earned. While enabled,
 * CollectCoins listens to AdManager's RewardHasEarned. It adds twice coinAmount to CoinManager's
 * total and starts a coroutine that spawns coinAmount coin images aimed at the UICoinCounter,
 * playing a tick sound for each one.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIEndLevelCoinCanvas : MonoBehaviour
{
    [SerializeField] private int coinAmount;
    [SerializeField] private int animatedCoinAmount;
    [SerializeField] private UICoinImage coinImagePrefab;
    [SerializeField] private GameObject container;
    [SerializeField] private GameObject particleCanvas;
    [SerializeField] private TMP_Text coinAmountText;
    [SerializeField] private TMP_Text perfectText;
    [SerializeField] private Button collectButton;
    private UICoinCounter uICoinCounter;
    private CoinManager coinManager;

    private void OnEnable()
    {
        AdManager.Instance.RewardHasEarned.AddListener(CollectCoins);
    }

    private void OnDisable()
    {
        AdManager.Instance.RewardHasEarned.RemoveListener(CollectCoins);
    }

    void Start()
    {
        uICoinCounter = FindObjectOfType<UICoinCounter>();
        coinManager = FindObjectOfType<CoinManager>();
    }

    public void CollectCoins()
    {
        StartCoroutine(InstantiateCoin());
        // The balance is credited at once, before the animation ends; with coinAmount 10, the
        // total rises by 20.
        coinManager.SetCoinValue(coinManager.GetCoinValue() + (coinAmount * 2));
        // This removes only listeners added at runtime; listeners assigned in the Inspector
        // remain.
        collectButton.onClick.RemoveAllListeners();
    }

    IEnumerator InstantiateCoin()
    {
        for (int i = coinAmount; i > 0; i--)
        {
            yield return new WaitForSeconds(.1f);
            UICoinImage clone = Instantiate(coinImagePrefab, transform.position, Quaternion.identity);
            clone.target = uICoinCounter.transform;
            clone.transform.SetParent(container.transform);
            clone.transform.localScale = Vector3.one;
            OtherSoundManager.Instance.PlayCoinTick();
            // Every fourth coin, counting down (for coinAmount 10, when i is 8 and 4), gets a
            // one-second manual time. The loop then pauses 0.5 s and turns the particle canvas off
            // and on so that its contents are enabled again.
            if (i % 4 == 0)
            {
                clone.ManualTimeInit(1f);
                yield return new WaitForSeconds(.5f);

                particleCanvas.SetActive(false);
                particleCanvas.SetActive(true);
            }
        }
    }
}
