/*
 * Keeps the coin total in PlayerPrefs under "Coins" and shows it on a UI counter at Start. Each
 * addition raises OnCoinAdded with the amount added. MoveCoins adds the coins at once, then spawns
 * flying coin images aimed at the counter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CoinManager : MonoBehaviour
{
    public event Action<int> OnCoinAdded;

    private int currentCoins;
    private int totalCoins;

    [SerializeField] private UICoinCounter uiCoinCounter;
    [SerializeField] private UICoinImage coinImagePrefab;

    void Start()
    {
        // PlayerPrefs returns 0 when the key is absent, so a first run starts with no coins.
        totalCoins = PlayerPrefs.GetInt("Coins");
        if (uiCoinCounter)
            uiCoinCounter.Show(totalCoins);
    }

    public int GetCoinValue() => totalCoins;

    /// <summary>
    /// The assignment updates the cached total and yields the value that is written to PlayerPrefs.
    /// </summary>
    public void SetCoinValue(int value) => PlayerPrefs.SetInt("Coins", totalCoins = value);

    public void AddCoin(int amount)
    {
        SetCoinValue(totalCoins + amount);
        OnCoinAdded?.Invoke(amount);
    }

    #region Water Level Coin Animation

    public void MoveCoins(int coinAmount,Vector3 origin)
    {
        AddCoin(coinAmount);
        StartCoroutine(WaitForInstantiateCoin(coinAmount, origin));
    }

    IEnumerator WaitForInstantiateCoin(int coinAmount,Vector3 origin)
    {
        // Spawns at most 10 images, one per 0.1 s. For example, 25 coins gives 10 images over
        // about one second, and 0 or a negative amount spawns none.
        for (int i = 0; i < Mathf.Min(coinAmount, 10); i++)
        {
            // Parented beside the counter so the image lives in the same UI space, and given the
            // counter as its target.
            Instantiate(coinImagePrefab, origin, Quaternion.identity, uiCoinCounter.transform.parent).target = uiCoinCounter.transform;
            yield return new WaitForSeconds(0.1f);
        }
    }

    #endregion
}
