/*
 * Serializable reward entry made of a type string and a coin amount.
 */
using System;

[Serializable]
public class Reward
{
    public string Type;
    public int CoinAmount;
}
