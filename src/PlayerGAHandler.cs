/*
 * Collects per-level play statistics in static fields and reports them through GAEventHandler when
 * a level ends. Awake resets every counter and sets stageIndex to 1. The timers advance in Update
 * only after GameManager.Playable has fired OnPlayable. Other code bumps the hit and block
 * counters through the static increment methods. WinLoseController.OnLevelFinish drives
 * LevelFinished, which stops timing and sends the totals. On success it closes the current stage;
 * on failure it reports the stage reached and logs a progression fail for the current level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using VELMELIX.Controllers.UI;
using VELMELIX.Core;

public class PlayerGAHandler : MonoBehaviour
{
    public static bool playable;
    /// <summary>
    /// Both timers count seconds while playable; StageFinished zeroes stageTimer, but levelTimer is
    /// zeroed only in Awake.
    /// </summary>
    static float levelTimer;
    static float stageTimer;
    /// <summary>
    /// Stages count from 1, so the first StageFinished reports stage 1.
    /// </summary>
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

    private void OnEnable()
    {
        GameManager.Playable += OnPlayable;
        WinLoseController.OnLevelFinish += LevelFinished;
    }

    private void OnDisable()
    {
        GameManager.Playable -= OnPlayable;
        WinLoseController.OnLevelFinish -= LevelFinished;
    }

    private static void OnPlayable()
    {
        playable = true;
    }

    private void Update()
    {
        if (playable)
        {
            levelTimer += Time.deltaTime;
            stageTimer += Time.deltaTime;
        }
    }

    /// <summary>
    /// Reports the time spent on the current stage, then moves to the next stage and restarts its
    /// timer so that each stage is timed on its own.
    /// </summary>
    public static void StageFinished()
    {
        GAEventHandler.TimeSpentOnStage(stageTimer, stageIndex);
        stageIndex++;
        stageTimer = 0;
    }
    public static void LevelFinished(bool isSuccessful)
    {
        // Cleared first so that Update stops adding time once the level is over.
        playable = false;
        GAEventHandler.TimeSpentOnLevel(levelTimer, isSuccessful);
        GAEventHandler.PlayerHitEnemies(playerHitCount);
        GAEventHandler.EnemiesHitPlayer(playerGotHitCount);
        GAEventHandler.PlayerCollectedBlockCount(collectedBlockCount);
        GAEventHandler.PlayerPlacedBlockCount(placedBlockCount);
        // Only a successful finish closes the stage; a loss leaves stageIndex unchanged and
        // reports it as the stage where the player failed.
        if (isSuccessful)
        {

            StageFinished();
        }
        else
        {
            GAEventHandler.StageOnLoss(stageIndex);
            AnalyticsManager.Instance.LogGAEventForProgression(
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
