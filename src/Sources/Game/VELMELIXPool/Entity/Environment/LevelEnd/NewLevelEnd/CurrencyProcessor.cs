using VELMELIX.Actions.Currencies;
using UnityEngine;

namespace VELMELIX.Entity.Environment.LevelEnd
{
    public class CurrencyProcessor : MonoBehaviour
    {
        public void Execute(RvRequest request)
        {
            FindObjectOfType<CoinManager>().AddCoin(request.Amount);
        }

        public void Execute(SaveCurrency request)
        {
            PlayerPrefs.Save();
        }
    }
}
