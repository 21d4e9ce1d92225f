/*
 * Type with no members; CurrencyProcessor.Execute takes it as the signal to flush PlayerPrefs.
 */
namespace VELMELIX.Actions.Currencies
{
    public class SaveCurrency
    {
    }
}
