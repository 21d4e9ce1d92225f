using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerGAHandler : MonoBehaviour
{
    public static bool playable;
    static float levelTimer;
    static float stageTimer;
    static int stageIndex;
    public static int playerHitCount;
    static int playerGotHitCount;
    static int collectedBlockCount;
    static int placedBlockCount;
    private void Awake()
    {
        playable = false;
        levelTimer = 0;
        stageTimer = 0;
        stageIndex = 1;
        playerHitCount = 0;
        playerGotHitCount = 0;
        collectedBlockCount = 0;
        placedBlockCount = 0;
    }

    private void Update()
    {
        if (playable)
        {
            levelTimer += Time.deltaTime;
            stageTimer += Time.deltaTime;
        }
    }

    public static void StageFinished()
    {
        stageIndex++;
        stageTimer = 0;
    }
    public static void LevelFinished(bool isSuccessful)
    {
        playable = false;
        if (isSuccessful)
        {

            StageFinished();
        }
        else
        {
           
            AnalyticsManager.contoled.LogGAEventForProgression(
                TalvoRa.SDK.AnalyticsTwo.PT.Fail,
                SceneGoManager.instance.CurrentLevelIndexMod.ToString());
        }
    }

    public static void IncreaseCollectCount()
    {
        collectedBlockCount++;
    }

    public static void IncreasePlaceCount()
    {
        placedBlockCount++;
    }
    public static void PlayerHitEnemiesCount()
    {
        playerHitCount++;
    }
    public static void EnemiesHitPlayerCount()
    {
        playerGotHitCount++;
    }

}
