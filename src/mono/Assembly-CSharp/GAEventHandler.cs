using System;
using Random = UnityEngine.Random;


public static class GAEventHandler
{
    public static void TimeSpentOnStage(float timeSpent, int stageIndex)
    {
  
    }

    public static void TimeSpentOnLevel(float timeSpent, bool isSuccessful)
    {
        
    }

    public static void CoinsEarnedOnBonusLevel(int coinCount)
    {
     

    }

    public static void PlayerHitEnemies(int hitCount)
    {
      

    }

    public static void EnemiesHitPlayer(int hitCount)
    {
      
    }

    public static void PlayerBlockCountOnWin(int blockCount)
    {
        
    }

    public static void PlayerCollectedBlockCount(int collectedBlockCount)
    {
      
    }

    public static void PlayerPlacedBlockCount(int placedBlockCount)
    {
        
    }

    public static void StageOnLoss(int stageIndex)
    {

    }


    public static void TotalStepCountOnLevel(int stepCount)
    {
        
    }



    public static void PurchasedItem(int type,int listIndex)
    {
   

    }


    public static void LoseType(int loseType)
    {

    }

    public static void EndingCoeff(int coeff)
    {
        
    }

    public static void NoAdsClick()
    {
       
    }

    public static void NoAdsPremiumClick()
    {
        
    }

}
