/*
 * Plays the level built by LevelScene with no human input. It registers and loads the level, taps
 * through the start screen, then steers the player by holding direction keys each frame for up to
 * 90 simulated seconds. Afterwards it taps past the end screen and prints the result, standings
 * and coins. result is set through WinLoseController.OnLevelFinish; it ends the loop and decides
 * which end-screen button is pressed.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using VELMELIX.Controllers.Playables;
using VELMELIX.Controllers.UI;
using VELMELIX.Entity;
using VELMELIX.Entity.Collectibles;
using VELMELIX.Entity.Collectibles.Collectors;
using VELMELIX.Entity.Passables;
using VELMELIX.SceneManagement;
using VELMELIX.UI;

namespace Example
{
    internal static class Program
    {
        private const float FrameTime = 1f / 60;
        /// <summary>
        /// Null until the level ends; ??= keeps only the first reported outcome.
        /// </summary>
        private static bool? result;
        /// <summary>
        /// Kept across frames so that backing away from the bridge has hysteresis.
        /// </summary>
        private static bool retreating;

        private static void Main()
        {
            EngineHost.RegisterScene(2, "Level", LevelScene.Build);
            WinLoseController.OnLevelFinish += win => result ??= win;
            LevelLoader.LoadLevel(2);
            // Three frames let the scene's Awake and Start calls run before any button is pressed.
            EngineHost.Run(3, FrameTime);
            LevelScene.StartScreen.NoAdsInLevelButton();
            // ?. covers the case where no confirmation panel exists.
            UnityEngine.Object.FindObjectOfType<ConfirmationPanel>()?.Answer(true);
            UIManager.instance.StartToGameCanvas();
            // At most 60 * 90 = 5400 frames, which is 90 seconds at FrameTime; Report runs once
            // every 60 frames.
            for (var frame = 1; frame <= 60 * 90 && result == null; frame++)
            {
                Steer();
                EngineHost.Step(FrameTime);
                if (frame % 60 == 0) Report(frame / 60);
            }
            // One simulated second for the end screen to appear before a button is pressed.
            EngineHost.Run(60, FrameTime);
            if (result == true) LevelScene.EndScreen.WinNoThanksButton();
            else LevelScene.EndScreen.LoseNoThanksButton();
            EngineHost.Run(60, FrameTime);
            PrintResult();
        }

        /// <summary>
        /// Outside stage 0 the player just holds forward. In stage 0 it collects blocks of its
        /// color until it carries 4, then heads for the bridge.
        /// </summary>
        private static void Steer()
        {
            var player = LevelScene.Player;
            if (!player || !player.activeInHierarchy) return;
            var handler = player.GetComponent<CharacterCollectibleHandler>();
            var pos = player.transform.position;
            var target = pos + Vector3.forward * 10f;
            if (player.GetComponent<CharacterPassableHandler>().StageIndex == 0)
            {
                var blocks = UnityEngine.Object.FindObjectsOfType<Collectible>()
                    .Where(b => !b.IsCollected && b.MaterialsMainColor == handler.color).ToArray();
                var bridge = LevelScene.Bridge.transform.position;
                // With the bridge at z 14, retreat starts past z 13 when Availability is 0 or less
                // and ends below z 9.5, while the retreat target is z 9.
                if (pos.z > bridge.z - 1f && LevelScene.Bridge.Availability(handler.color) <= 0) retreating = true;
                if (pos.z < bridge.z - 4.5f) retreating = false;
                // Targets the nearest uncollected block of the player's color while fewer than 4
                // are carried. Otherwise it targets one unit past the bridge, or 5 units before it
                // while retreating.
                target = handler._characterCollectibles.Count < 4 && blocks.Length > 0
                    ? blocks.OrderBy(b => Vector3.Distance(b.transform.position, pos)).First().transform.position
                    : bridge + (retreating ? Vector3.back * 5f : Vector3.forward);
            }
            // A 0.2 dead zone stops key flicker near the target; opposite keys can't both be held.
            Hold("left", target.x < pos.x - 0.2f);
            Hold("right", target.x > pos.x + 0.2f);
            Hold("up", target.z > pos.z + 0.2f);
            Hold("down", target.z < pos.z - 0.2f);
        }

        private static void Hold(string key, bool down) => EngineHost.HoldKey(key, down);

        private static void Report(int second)
        {
            // ?. leaves the stage blank for a racer without a passable handler.
            var racers = UnityEngine.Object.FindObjectsOfType<CharacterCollectibleHandler>().Select(r =>
                $"{r.name}: stage {r.GetComponent<CharacterPassableHandler>()?.StageIndex}, blocks {r._characterCollectibles.Count}, at {r.transform.position}");
            Console.WriteLine($"[{second,3}s] " + string.Join(" | ", racers));
        }

        private static void PrintResult()
        {
            var end = LevelScene.EndScreen;
            Console.WriteLine();
            Console.WriteLine(result == null ? "The level did not end in time." : $"Result: {Text(end, "endText")} ({Text(end, "levelText")})");
            var rows = Field<StandingObject[]>(end, "objects");
            // Only active rows are printed, numbered from 1; playerMark flags the player's row.
            for (var i = 0; i < rows.Length; i++)
                if (rows[i].gameObject.activeSelf)
                    Console.WriteLine($"  {i + 1}. {Text(rows[i], "nameText")}{(Field<GameObject>(rows[i], "playerMark").activeSelf ? "  <- you" : "")}");
            Console.WriteLine($"Coins: {CurrencyController.Currency}");
        }

        /// <summary>
        /// Looks only at fields declared on the object's own runtime type, so a private field of a
        /// base class is not found.
        /// </summary>
        private static T Field<T>(object target, string name) =>
            (T)target.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(target);

        private static string Text(object target, string field) => Field<TMP_Text>(target, field).text;
    }
}
