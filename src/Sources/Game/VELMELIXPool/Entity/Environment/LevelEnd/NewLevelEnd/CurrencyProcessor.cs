using VELMELIX.Actions.Currencies;
using UnityEngine;

namespace VELMELIX.Entity.Environment.LevelEnd
{
    public class CurrencyProcessor : MonoBehaviour
    {
        public void Execute(RvRequest request)
        {
        }

        public void Execute(SaveCurrency request)
        {
        }
    }
}
