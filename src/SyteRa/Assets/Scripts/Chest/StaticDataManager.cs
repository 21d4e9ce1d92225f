using System.Collections.Generic;

public static class StaticDataManager
{
    public static List<Reward> PseudoRandomChestRewards { get; } = new List<Reward>();
}
