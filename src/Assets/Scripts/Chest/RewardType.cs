/// <summary>
/// String constants naming reward types; Coin is the only one.
/// </summary>
public static class RewardType
{
    public const string Coin = "Coin";
}
