/*
 * Checks the level result screen. EndScene loads scene 0 with a WinLoseController, builds a UIEnd
 * whose serialized UI fields are filled by Wire, adds three standings rows and three racers at set
 * distances, runs UnityGA.LevelStart, and then either LevelEnd or a supplied end action. Standings
 * and Field read private fields back by reflection so the tests can assert on them. The tests
 * cover win and fail screens, level dots and bars, daily tasks, and claiming a reward with or
 * without a video.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using VELMELIX.Controllers.Playables;
using VELMELIX.Controllers.UI;
using VELMELIX.Entity.Passables;
using VELMELIX.Save;
using VELMELIX.UI;
using Xunit;

namespace Game.Tests
{
    public class LevelResultTests : EngineTest
    {
        public LevelResultTests()
        {
            // After the base constructor resets the engine, this also resets the static daily
            // index and turns off reward availability for each test.
            UnityGA.dailyIndex = 0;
            IronSourceMediation.SetRewardAvailable(false);
        }

        internal static void Wire(Component c)
        {
            // Only non-public instance fields declared on the component's own type are visited;
            // private fields of base classes are not returned.
            foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
            {
                var t = f.FieldType;
                // Skips fields that lack SerializeField, fields that already hold a value, and
                // types other than GameObject, CanvasGroup or TMPro/UnityEngine.UI types.
                if (f.GetCustomAttribute<SerializeField>() == null || f.GetValue(c) != null || !(t == typeof(GameObject) || t == typeof(CanvasGroup) || t.Namespace is "TMPro" or "UnityEngine.UI")) continue;
                var go = new GameObject(f.Name);
                // A GameObject field gets the new object itself; other fields get a component of
                // their type, and an abstract type gets TextMeshProUGUI instead.
                EngineHost.SetField(c, f.Name, t == typeof(GameObject) ? go : go.AddComponent(t.IsAbstract ? typeof(TextMeshProUGUI) : t));
            }
        }

        /// <summary>
        /// Reads a private instance field by name; a wrong name makes GetField return null, so the
        /// GetValue call throws.
        /// </summary>
        private static T Field<T>(object c, string name) => (T)c.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(c);

        internal static UIEnd EndScene(bool win, System.Action scene = null, System.Action end = null)
        {
            EngineHost.RegisterScene(0, "Level", () =>
            {
                Make<WinLoseController>();
                scene?.Invoke();
            });
            // One frame after the load, the scene builder has run.
            SceneManager.LoadScene(0);
            EngineHost.Step();
            Make<CoinManager>();
            var go = new GameObject("end");
            // The screen stays inactive while its fields are wired; the win test then finds it
            // active after the level ends.
            go.SetActive(false);
            var screen = go.AddComponent<UIEnd>();
            Wire(screen);
            var rows = new StandingObject[3];
            for (int i = 0; i < 3; i++) Wire(rows[i] = new GameObject("row").AddComponent<StandingObject>());
            EngineHost.SetField(screen, "objects", rows);
            // The racers sit at distances Player 5, Blue 9 and Red 2, so the standings by distance
            // read Blue, Player, Red.
            var racers = new[] { ("Player", 5), ("Blue", 9), ("Red", 2) }.Select(r =>
            {
                var racer = new GameObject(r.Item1, typeof(VELMELIX.Core.ActionSchduler)).AddComponent<ActionController>();
                racer.transform.position = new Vector3(0, 0, r.Item2);
                return racer;
            }).ToArray();
            // This handler marks the first racer as the player, so its row gets the player mark.
            racers[0].gameObject.AddComponent<PlayerPassableHandler>();
            UnityGA.LevelStart(racers);
            (end ?? (() => UnityGA.LevelEnd(win)))();
            return screen;
        }

        private static (string, bool)[] Standings(UIEnd end) =>
            Field<StandingObject[]>(end, "objects").Select(r => (Field<TextMeshProUGUI>(r, "nameText").text, Field<GameObject>(r, "playerMark").activeSelf)).ToArray();

        [Fact]
        public void WinShowsStandingsByDistanceWithThePlayerMarkedSavesItAndFinishesAfterTheSequence()
        {
            var finished = new List<bool>();
            System.Action<bool> record = finished.Add;
            WinLoseController.OnLevelFinish += record;
            // The finally block removes the handler even if an assertion fails.
            try
            {
                var end = EndScene(true);
                Assert.True(end.gameObject.activeSelf);
                Assert.Equal(new[] { ("Blue", false), ("Player", true), ("Red", false) }, Standings(end));
                Assert.Equal(1f, Field<CanvasGroup>(end, "victoryBanner").alpha);
                Assert.Equal(0f, Field<CanvasGroup>(end, "failBanner").alpha);
                Assert.Equal("LEVEL 2", Field<TextMeshProUGUI>(end, "levelText").text);
                Assert.Equal(1, PlayerPrefs.GetInt("levelFinished"));
                // After 0.5 s the level has not finished yet; by 0.7 s it has finished once, with
                // true.
                EngineHost.RunFor(0.5f);
                Assert.Empty(finished);
                EngineHost.RunFor(0.2f);
                Assert.Equal(new[] { true }, finished);
            }
            finally
            {
                WinLoseController.OnLevelFinish -= record;
            }
        }

        [Fact]
        public void FailFinishesAtOnceSavesNothingAndGreensTheDotsUpToTheLevelInItsGroup()
        {
            // With saved level 7, five dots and four bars, two dots and one bar are expected to
            // turn green.
            SaveSystem.Level = 7;
            var green = new Sprite();
            T[] Images<T>(int n) where T : Component => Enumerable.Range(0, n).Select(_ =>
            {
                var c = new GameObject("i", typeof(Image)).AddComponent<T>();
                // Only the green sprite is set, so an image counts as green exactly when its
                // sprite is that object.
                EngineHost.SetField(c, "green", green);
                return c;
            }).ToArray();
            LevelGroupNumber[] dots = null;
            LevelProgressBar[] bars = null;
            var end = EndScene(false, () => Make<LevelImageHandler>(null, ("levelGroupNumbers", dots = Images<LevelGroupNumber>(5)), ("levelProgressBars", bars = Images<LevelProgressBar>(4))));
            bool[] Green(Component[] c) => c.Select(i => i.GetComponent<Image>().sprite == green).ToArray();
            Assert.Equal(new[] { true, true, false, false, false }, Green(dots));
            Assert.Equal(new[] { true, false, false, false }, Green(bars));
            Assert.Equal(1f, Field<CanvasGroup>(end, "failBanner").alpha);
            // A failed level leaves no levelFinished key.
            Assert.False(PlayerPrefs.HasKey("levelFinished"));
        }

        [Fact]
        public void DailyTaskCountsUpOnWinsAndIsRemovedOnTheThird()
        {
            Make<WinLoseController>();
            UnityGA.LevelStart(new[] { new GameObject("Blue").AddComponent<ActionController>() });
            // Selects daily task 2; wins count it up in PlayerPrefs key Task2.
            UnityGA.dailyIndex = 2;
            PlayerPrefs.SetInt("Task1", 0);
            UnityGA.LevelEnd(true);
            UnityGA.LevelEnd(true);
            Assert.Equal(2, PlayerPrefs.GetInt("Task2"));
            // The third win removes the key.
            UnityGA.LevelEnd(true);
            Assert.False(PlayerPrefs.HasKey("Task2"));
            UnityGA.dailyIndex = 0;
        }

        [Theory]
        [InlineData(false, false, 60)]
        [InlineData(true, false, 60)]
        [InlineData(false, true, 80)]
        public void WonLevelOffersLeftoverOrStandingsBonusWithTheRewardTripledAndPaysItOnceOrTripledAfterACompletedVideoCountingItUp(bool video, bool standings, int offered)
        {
            // The offered coins are tripled on screen; a completed video pays that tripled amount,
            // for example 60 becomes 180.
            var paid = video ? offered * 3 : offered;
            // Only used for its Player helper and fields; building it runs EngineTest's
            // constructor again, which calls EngineHost.Reset before this test's scene is set up.
            var level = new LevelEndTests();
            GameObject rig = null;
            var end = EndScene(true, () => rig = level.Player(), () =>
            {
                // Five blocks are collected and the rig reaches a red end trigger at z=10, which
                // becomes a standings stage only in the standings case.
                rig.GetComponentInChildren<VELMELIX.Entity.Collectibles.Collectors.CharacterCollectibleHandler>().HandleCollect(null, default, 5);
                var trigger = LevelEndTests.Trigger(rig.transform.position = new Vector3(0, 0, 10), LevelEndTests.Atlas(Color.red));
                if (standings) trigger.AddComponent<VELMELIX.Entity.Environment.LevelEnd.StandingStage>();
                EngineHost.RunFor(0.5f);
            });
            EngineHost.RegisterScene(3, "Level3", () => { });
            EngineHost.SetField(end, "ca", Make<CoinAnimation>(null, ("target", new GameObject("cash").transform), ("coinImagePrefab", EngineHost.Prefab("coin").AddComponent<UICoinImage>()),
                ("animatedCoinAmount", 4), ("timePerCoin", 0.1f)));
            Assert.Equal($"+{offered * 3}", Field<TextMeshProUGUI>(end, "winCollectText").text);
            // While no video is available, claiming pays nothing.
            end.WinClaimButton();
            EngineHost.Run(2);
            Assert.Equal(0, PlayerPrefs.GetInt("Coins"));
            IronSourceMediation.SetRewardAvailable(video);
            end.WinClaimButton();
            end.WinNoThanksButton();
            var cash = Field<TextMeshProUGUI>(end, "cashText");
            var seen = new List<string> { cash.text };
            for (int i = 0; i < 60; i++)
            {
                EngineHost.Step();
                // Records each new cash text as the four animated coins land.
                if (seen[^1] != cash.text) seen.Add(cash.text);
            }
            Assert.Equal(paid, PlayerPrefs.GetInt("Coins"));
            // The shown cash steps through i*paid/4 with integer division: for paid 60 that is
            // 0,15,30,45,60; for paid 180 it is 0,45,90,135,180.
            Assert.Equal(Enumerable.Range(0, 5).Select(i => (i * paid / 4).ToString()), seen);
            EngineHost.RunFor(2.2f);
            Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
        }
    }
}
