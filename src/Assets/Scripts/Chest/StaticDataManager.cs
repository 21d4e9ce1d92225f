/*
 * Fixed table of five coin rewards: 50, 100, 25, 200 and 75 coins, in that order.
 */
using System.Collections.Generic;

public static class StaticDataManager
{
    /// <summary>
    /// One shared mutable list, so a caller's changes last for the rest of the run.
    /// </summary>
    public static List<Reward> PseudoRandomChestRewards { get; } = new List<Reward>
    {
        new Reward { Type = RewardType.Coin, CoinAmount = 50 },
        new Reward { Type = RewardType.Coin, CoinAmount = 100 },
        new Reward { Type = RewardType.Coin, CoinAmount = 25 },
        new Reward { Type = RewardType.Coin, CoinAmount = 200 },
        new Reward { Type = RewardType.Coin, CoinAmount = 75 }
    };
}
