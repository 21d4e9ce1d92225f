/*
 * Adds up level cash from reward events and rewarded-ad requests and copies the running total into
 * CoinAnimation.LevelCash after each payment.
 */
using VELMELIX.Actions.Currencies;
using UnityEngine;

namespace VELMELIX.Entity.Environment.LevelEnd
{
    public class CurrencyProcessor : MonoBehaviour
    {
        private int levelCash, lastRequest;

        private void OnEnable()
        {
            // Subscribed only while enabled, so a disabled processor ignores rewards.
            PlayerLevelEndBehaviour.OnRewardMany += OnRewardMany;
        }

        private void OnDisable()
        {
            PlayerLevelEndBehaviour.OnRewardMany -= OnRewardMany;
        }

        private void OnRewardMany(int amount, float time)
        {
            // An amount equal to the last rewarded-ad request is skipped. For example, after
            // Execute(new RvRequest(50)), OnRewardMany(50, t) adds nothing and OnRewardMany(60, t)
            // adds 60.
            if (amount != lastRequest) Pay(amount);
        }

        public void Execute(RvRequest request)
        {
            Pay(lastRequest = request.Amount);
        }

        private void Pay(int amount) => CoinAnimation.LevelCash = levelCash += amount;

        public void Execute(SaveCurrency request)
        {
            PlayerPrefs.Save();
        }
    }
}
