using VELMELIX.Actions.Currencies;
using UnityEngine;

namespace VELMELIX.Entity.Environment.LevelEnd
{
    public class CurrencyProcessor : MonoBehaviour
    {
        private void OnEnable()
        {
            PlayerLevelEndBehaviour.OnRewardMany += OnRewardMany;
        }

        private void OnDisable()
        {
            PlayerLevelEndBehaviour.OnRewardMany -= OnRewardMany;
        }

        private void OnRewardMany(int amount, float time)
        {
            CoinAnimation.LevelCash = amount;
        }

        public void Execute(RvRequest request)
        {
        }

        public void Execute(SaveCurrency request)
        {
            PlayerPrefs.Save();
        }
    }
}
