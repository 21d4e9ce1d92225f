/*
 * Chest variant of the coin fly animation that splits the chest's cash reward across the flying
 * coins and updates a cash label as each coin lands.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using TMPro;

public class CoinAnimationChest : CoinAnimation
{
    [SerializeField] private TextMeshProUGUI cashText;
    public int rewardCash { get; set; }

    protected override void OnSingleCoinArrived(int coin)
    {
        // Even split, with the last coin taking the remainder: 100 over 3 coins gives 33, 33, then
        // 100 - 33*2 = 34.
        var coinAmount = rewardCash / flyingCoins;
        if (coin == flyingCoins - 1)
        {
            coinAmount = rewardCash - coinAmount * coin;
        }
        var newTotalCoin = currentCoin + coinAmount;

        // From 1000 upward, the total is shown divided by 1000 with a K suffix.
        if (newTotalCoin < 1000)
        {
            cashText.text = $"{newTotalCoin}";
        }
        else
        {
            cashText.text = $"{newTotalCoin/1000} K".Replace(",",".");
        }
    }

    protected override IEnumerator WaitForAnimationFinish()
    {
        yield return new WaitForSeconds(moveToPivotTimeTotal * 2f);
    }

    protected override int GetCoinPerImage()
    {
        return 999;
    }

    protected override int GetLastCoinImage(int coinPerImage)
    {
        // For example, 2500 % 999 = 502.
        return rewardCash % coinPerImage;
    }
}
