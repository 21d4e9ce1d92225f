/*
 * Tests UIStart: the level text, showing a hidden counter, switching between the rewarded-video
 * ready and loading looks, the speed boost and the no-ads flow. StartScreen builds two racers at
 * speed 4, the eight look objects and a level text, with rewarded video made unavailable first so
 * each test starts in the loading look.
 */
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using VELMELIX.Actions.Movement;
using VELMELIX.Controllers.Playables;
using VELMELIX.Save;
using VELMELIX.UI;
using Xunit;

namespace Game.Tests
{
    public class StartScreenTests : EngineTest
    {
        /// <summary>
        /// The first four names are the ready look and the last four the loading look, as Ready and
        /// Loading check.
        /// </summary>
        private static readonly string[] Looks =
            { "rvReadyObj", "rvReadyObjType1", "rvReadyObjType21", "rvReadyObjType22", "loadingObj", "loadingObjType1", "loadingObjType21", "loadingObjType22" };

        private GameObject[] looks;
        private MovementBase[] racers;

        private UIStart StartScreen()
        {
            IronSourceMediation.SetRewardAvailable(false);
            racers = Enumerable.Range(0, 2).Select(_ => new GameObject("racer", typeof(ActionController)).AddComponent<CharacterControllerMovementBase>()).ToArray<MovementBase>();
            foreach (var r in racers) r.Speed = 4f;
            Make<MidCounterController>(null, ("counterText", new GameObject("mid").AddComponent<TextMeshProUGUI>()));
            var level = new GameObject("level", typeof(UISlide)).AddComponent<TextMeshProUGUI>();
            looks = Looks.Select(n => new GameObject(n)).ToArray();
            var screen = Make<UIStart>(null, Looks.Select((n, i) => (n, (object)looks[i])).Append(("levelText", level)).ToArray());
            screen.gameObject.AddComponent<UISlide>();
            EngineHost.Step();
            return screen;
        }

        private bool Ready => looks.Take(4).All(l => l.activeSelf) && !looks.Skip(4).Any(l => l.activeSelf);
        private bool Loading => !looks.Take(4).Any(l => l.activeSelf) && looks.Skip(4).All(l => l.activeSelf);

        [Fact]
        public void ShowsTheLevelAndTheHiddenCounterAndTheBoostButtonFollowsRewardedVideo()
        {
            SaveSystem.Level = 5;
            var counter = new GameObject("counter", typeof(UICounter));
            new GameObject("count", typeof(TextMeshProUGUI)).transform.SetParent(counter.transform);
            counter.SetActive(false);
            StartScreen();
            Assert.Equal("LEVEL 5", GameObject.Find("level").GetComponent<TextMeshProUGUI>().text);
            // Starting the screen turns the inactive counter on.
            Assert.True(counter.activeSelf);
            Assert.True(Loading);
            IronSourceMediation.SetRewardAvailable(true);
            Assert.True(Ready);
            IronSourceMediation.SetRewardAvailable(false);
            Assert.True(Loading);
        }

        [Fact]
        public void StartWithSpeedBoostsEveryRacerAndRaisesOnBoost()
        {
            var screen = StartScreen();
            int boosts = 0;
            System.Action count = () => boosts++;
            UIStart.OnBoost += count;
            // The boost doubles each racer's speed from 4 to 8 and raises OnBoost exactly once.
            screen.StartWithSpeed();
            UIStart.OnBoost -= count;
            Assert.Equal(1, boosts);
            Assert.All(racers, r => Assert.Equal(8f, r.Speed));
        }

        [Fact]
        public void FastStartPlaysTheReadyVideoThenBoosts()
        {
            Make<MusicPlayer>();
            var screen = StartScreen();
            IronSourceMediation.SetRewardAvailable(true);
            // FastStart is private, so it is called by reflection; with a video ready it ends back
            // in the loading look with the racers boosted.
            typeof(UIStart).GetMethod("FastStart", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(screen, null);
            Assert.True(Loading);
            Assert.All(racers, r => Assert.Equal(8f, r.Speed));
        }

        [Fact]
        public void AdEventsReachTheScreenOnlyWhileItIsEnabledAndOnce()
        {
            var screen = StartScreen();
            // While disabled the screen ignores the ready event; the log is cleared before the
            // enabled case so Single can prove the handler ran once, not once per subscription.
            screen.enabled = false;
            IronSourceEvents.Raise("RewardedVideoOnReadyEvent");
            Assert.True(Loading);
            screen.enabled = true;
            EngineHost.Log.Clear();
            IronSourceEvents.Raise("RewardedVideoOnReadyEvent");
            Assert.True(Ready);
            Assert.Single(EngineHost.Log, l => l.Contains("READY IS ACTIVE"));
        }

        [Fact]
        public void NoAdsStartsAtOnceWhenChosenElseAfterTheConfirmation()
        {
            EngineHost.Prefab("ConfirmationPanel").AddComponent<ConfirmationPanel>();
            var screen = StartScreen();
            // With withAdOnly set the game starts at once, leaving Speed2 and no
            // ConfirmationPanel; after prefs are wiped a panel is shown instead, and only
            // answering yes sets Speed2, without boosting the racers.
            PlayerPrefs.SetInt("withAdOnly", 1);
            screen.NoAdsInLevelButton();
            Assert.True(PlayerPrefs.HasKey("Speed2"));
            Assert.Null(screen.GetComponentInChildren<ConfirmationPanel>());
            PlayerPrefs.DeleteAll();
            screen.NoAdsInLevelButton();
            Assert.False(PlayerPrefs.HasKey("Speed2"));
            screen.GetComponentInChildren<ConfirmationPanel>().Answer(true);
            Assert.True(PlayerPrefs.HasKey("Speed2"));
            Assert.All(racers, r => Assert.Equal(4f, r.Speed));
        }
    }
}
