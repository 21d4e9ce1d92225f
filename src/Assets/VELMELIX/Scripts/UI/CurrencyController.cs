/*
 * Reads the coin value from the first CoinManager found, on every access, and returns 0 when none
 * exists.
 */
using UnityEngine;

namespace VELMELIX.Controllers.Playables
{
    public static class CurrencyController
    {
        public static int Currency
        {
            get
            {
                var coinManager = Object.FindObjectOfType<CoinManager>();
                return coinManager ? coinManager.GetCoinValue() : 0;
            }
        }
    }
}
