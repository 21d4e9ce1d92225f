/*
 * Turns game statistics into analytics events. Each method sends its data through Send to
 * AnalyticsManager.Instance.LogGAEvent as a float value. Event names come from nameof, so renaming
 * a method renames its event. Some names carry a suffix after a colon: the stage index, Win or
 * Lose, or the purchased item type. Integer counts are widened to float on the way, and the click
 * events always send 1.
 */
using System;
using Random = UnityEngine.Random;


public static class GAEventHandler
{
    public static void TimeSpentOnStage(float timeSpent, int stageIndex)
    {
        // Stage 2 with 14.5 s becomes "TimeSpentOnStage:2" with value 14.5.
        Send(nameof(TimeSpentOnStage) + ":" + stageIndex, timeSpent);
    }

    public static void TimeSpentOnLevel(float timeSpent, bool isSuccessful)
    {
        // A win sends "TimeSpentOnLevel:Win" and a loss sends "TimeSpentOnLevel:Lose", so outcomes
        // are recorded as separate events.
        Send(nameof(TimeSpentOnLevel) + (isSuccessful ? ":Win" : ":Lose"), timeSpent);
    }

    public static void CoinsEarnedOnBonusLevel(int coinCount)
    {
        Send(nameof(CoinsEarnedOnBonusLevel), coinCount);
    }

    public static void PlayerHitEnemies(int hitCount)
    {
        Send(nameof(PlayerHitEnemies), hitCount);
    }

    public static void EnemiesHitPlayer(int hitCount)
    {
        Send(nameof(EnemiesHitPlayer), hitCount);
    }

    public static void PlayerBlockCountOnWin(int blockCount)
    {
        Send(nameof(PlayerBlockCountOnWin), blockCount);
    }

    public static void PlayerCollectedBlockCount(int collectedBlockCount)
    {
        Send(nameof(PlayerCollectedBlockCount), collectedBlockCount);
    }

    public static void PlayerPlacedBlockCount(int placedBlockCount)
    {
        Send(nameof(PlayerPlacedBlockCount), placedBlockCount);
    }

    public static void StageOnLoss(int stageIndex)
    {
        Send(nameof(StageOnLoss), stageIndex);
    }


    public static void TotalStepCountOnLevel(int stepCount)
    {
        Send(nameof(TotalStepCountOnLevel), stepCount);
    }



    public static void PurchasedItem(int type,int listIndex)
    {
        // The type goes into the name and the list index becomes the value. Type 3, index 5 gives
        // "PurchasedItem:3" with value 5.
        Send(nameof(PurchasedItem) + ":" + type, listIndex);
    }


    public static void LoseType(int loseType)
    {
        Send(nameof(LoseType), loseType);
    }

    public static void EndingCoeff(int coeff)
    {
        Send(nameof(EndingCoeff), coeff);
    }

    public static void NoAdsClick()
    {
        Send(nameof(NoAdsClick), 1);
    }

    public static void NoAdsPremiumClick()
    {
        Send(nameof(NoAdsPremiumClick), 1);
    }

    /// <summary>
    /// The single path to the analytics manager; int arguments convert to float implicitly at each
    /// call.
    /// </summary>
    private static void Send(string eventName, float value)
    {
        AnalyticsManager.Instance.LogGAEvent(eventName, value);
    }
}
