/*
 * Tests saving coins, the end-level coin canvas and the bonus level end. The constructor marks
 * rewarded video unavailable, so each test starts from a refusing state and turns video on itself
 * where needed. Bonus builds a coin manager and a bonus end, registers scene 2 as the next scene
 * and sets a bonus of 10, with an optional 3D coin animation.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using VELMELIX.Entity.Ads;
using VELMELIX.UI;
using Xunit;

namespace Game.Tests
{
    public class CoinTests : EngineTest
    {
        public CoinTests()
        {
            IronSourceMediation.SetRewardAvailable(false);
        }

        [Fact]
        public void AddCoinGrowsTheSavedTotalRaisesOnCoinAddedAndANewManagerStartsFromIt()
        {
            var manager = Make<CoinManager>();
            EngineHost.Step();
            var added = new List<int>();
            manager.OnCoinAdded += added.Add;
            // Adding 5 and then 7 gives a total of 12, and each amount is reported in order. A
            // second manager created after the first is destroyed reads 12 again, so the total
            // outlives the object.
            manager.AddCoin(5);
            manager.AddCoin(7);
            Assert.Equal(12, manager.GetCoinValue());
            Assert.Equal(new[] { 5, 7 }, added);
            Object.Destroy(manager.gameObject);
            var next = Make<CoinManager>();
            EngineHost.Step();
            Assert.Equal(12, next.GetCoinValue());
        }

        [Fact]
        public void EndLevelCanvasDoublesCoinsWhenARewardedVideoPaysAndSendsItsImagesToTheCounter()
        {
            var ads = Make<AdManager>();
            Make<OtherSoundManager>();
            var shown = new GameObject("shown").AddComponent<TextMeshProUGUI>();
            var counter = Make<UICoinCounter>(null, ("coinText", shown));
            counter.transform.position = new Vector3(100, 0, 0);
            var coins = Make<CoinManager>(null, ("uiCoinCounter", counter));
            var clicks = 0;
            var button = new GameObject("collect").AddComponent<Button>();
            button.onClick.AddListener(() => clicks++);
            var container = new GameObject("container");
            // The canvas pays 4 coins. The counter is moved off the origin so the coin images have
            // somewhere to travel to.
            var canvas = Make<UIEndLevelCoinCanvas>(null, ("coinAmount", 4), ("coinImagePrefab", EngineHost.Prefab("coin").AddComponent<UICoinImage>()),
                ("collectButton", button), ("container", container));
            LevelResultTests.Wire(canvas);
            EngineHost.Step();
            IronSourceMediation.SetRewardAvailable(true);
            // A paid EndLevel video doubles the 4 coins to 8 at once. Invoking the collect button
            // does not reach the listener added above, so clicks stays 0. By 0.95 seconds four
            // coin images sit under the container; by 1.95 seconds all are gone and the counter
            // shows 8.
            ads.ShowRewardedVideo("EndLevel");
            IronSourceEvents.Raise("onRewardedVideoAdRewardedEvent", new IronSourcePlacement());
            Assert.Equal(8, coins.GetCoinValue());
            button.onClick.Invoke();
            Assert.Equal(0, clicks);
            EngineHost.RunFor(0.95f);
            Assert.Equal(4, container.transform.childCount);
            EngineHost.RunFor(1f);
            Assert.Equal(0, container.transform.childCount);
            Assert.Equal("8", shown.text);
        }

        private static (BonusLevelEnd, CoinManager) Bonus(CoinAnimation3D animation = null)
        {
            var coins = Make<CoinManager>();
            var bonus = Make<BonusLevelEnd>(null, ("ca3D", animation));
            LevelResultTests.Wire(bonus);
            EngineHost.RegisterScene(2, "Level2", () => { });
            EngineHost.Step();
            bonus.SetBonusCashText(10);
            return (bonus, coins);
        }

        [Fact]
        public void BonusNoThanksGivesTheBonusUnmultipliedCountsItUpAndGoesOn()
        {
            var cash = new GameObject("cash").AddComponent<TextMeshProUGUI>();
            // Three animated coins spawn 0.1 seconds apart and fly at speed 100 to the cash text
            // at x = 10.
            var animation = Make<CoinAnimation3D>(null, ("coinPrefab", EngineHost.Prefab("coin3D").AddComponent<UICoin3D>()), ("animatedCoinAmount", 3),
                ("spawnWaitBetweenCoin", 0.1f), ("target", cash.transform), ("coinMoveSpeed", 100f), ("cashText", cash));
            cash.transform.position = new Vector3(10, 0, 0);
            var (bonus, coins) = Bonus(animation);
            // No Thanks credits the plain 10 at once. The text counts up, showing a value between
            // 1 and 9 at 0.25 seconds and reaching 10 by 0.75 seconds. Scene 2 is active by about
            // 2.15 seconds.
            bonus.BonusNoThanksButton();
            Assert.Equal(10, coins.GetCoinValue());
            EngineHost.RunFor(0.25f);
            Assert.InRange(int.Parse(cash.text), 1, 9);
            EngineHost.RunFor(0.5f);
            Assert.Equal("10", cash.text);
            EngineHost.RunFor(1.4f);
            Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        }

        [Fact]
        public void BonusRewardedVideoTriplesTheBonusOnce()
        {
            var (bonus, coins) = Bonus();
            // With no video available, the button pays nothing. Then two paid presses each leave
            // the total at 30, so the bonus is tripled only once.
            bonus.BonusRVButton();
            Assert.Equal(0, coins.GetCoinValue());
            for (int i = 0; i < 2; i++)
            {
                IronSourceMediation.SetRewardAvailable(true);
                bonus.BonusRVButton();
                Assert.Equal(30, coins.GetCoinValue());
            }
        }
    }
}
