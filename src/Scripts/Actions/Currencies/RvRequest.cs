/*
 * Immutable request carrying an amount, set once by the constructor.
 */
namespace VELMELIX.Actions.Currencies
{
    public class RvRequest
    {
        public int Amount { get; }

        public RvRequest(int amount)
        {
            Amount = amount;
        }
    }
}
