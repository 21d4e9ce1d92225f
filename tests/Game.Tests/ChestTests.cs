using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using VELMELIX.Entity.Ads;
using VELMELIX.Save;
using Xunit;

namespace Game.Tests
{
    public class ChestTests : EngineTest
    {
        private readonly List<int> keys = new List<int>();
        private readonly Sprite filled = new Sprite();
        private Button adButton, continueButton, noThanks;
        private Image[] keyRow;

        private ChestManager Room()
        {
            adButton = new GameObject("ad", typeof(Button), typeof(UIChestAdButton)).GetComponent<Button>();
            continueButton = Make<Button>();
            new GameObject("label", typeof(TextMeshProUGUI)).transform.SetParent(continueButton.transform);
            noThanks = Make<Button>();
            var room = Make<ChestManager>("room", ("maxKeyCount", 3), ("adButton", adButton.GetComponent<UIChestAdButton>()),
                ("noThanksHolder", Make<UINoThanksHolder>(null, ("noThanksButton", noThanks))), ("continueButton", continueButton));
            room.OnKeyAmountChanged += keys.Add;
            var row = Make<UIChestKeyLayout>(null, ("chestManager", room), ("filledKey", filled));
            keyRow = Enumerable.Range(0, 3).Select(i => new GameObject("key", typeof(Image)).GetComponent<Image>()).ToArray();
            foreach (var key in keyRow) key.transform.SetParent(row.transform);
            EngineHost.Step();
            return room;
        }

        [Fact]
        public void EachKeyFillsTheRowAndTheLastBringsBackTheAdButtonAndContinue()
        {
            var room = Room();
            var finished = 0;
            room.OnKeysFinished += () => finished++;
            noThanks.onClick.Invoke();
            Assert.False(adButton.gameObject.activeSelf);
            Assert.Contains("FirebaseAnalytics.LogEvent(NoThanksGiveUp, Ad_type=Chest)", EngineHost.Log);

            room.NextState();
            room.NextState();
            Assert.Equal(new[] { true, true, false }, keyRow.Select(k => k.sprite == filled));
            Assert.Equal(0, finished);
            Assert.False(room.CanOpen());

            room.NextState();
            EngineHost.Step();
            Assert.Equal(new[] { 1, 2, 3 }, keys);
            Assert.Equal(1, finished);
            Assert.True(room.CanOpen());
            Assert.True(adButton.gameObject.activeSelf);
            Assert.True(continueButton.interactable);
        }

        [Fact]
        public void ExtraKeysNeedACompletedRewardedVideo()
        {
            IronSourceMediation.SetRewardAvailable(false);
            Room();
            var ads = adButton.gameObject.AddComponent<ChestAdManager>();
            ads.ShowExtraKeyAdd();
            Assert.Empty(keys);
            Assert.False(adButton.interactable);

            IronSourceMediation.SetRewardAvailable(true);
            EngineHost.Step();
            Assert.True(adButton.interactable);
            ads.ShowExtraKeyAdd();
            Assert.Equal(new[] { 3 }, keys);
            Assert.All(keyRow, k => Assert.Same(filled, k.sprite));
        }

        [Fact]
        public void ChestOpensOnceAndShowsTheNextRewardOfTheListInTurn()
        {
            var room = Room();
            (UIChest, Animator, TextMeshProUGUI, GameObject) Chest()
            {
                var popup = Make<UIChestRewardPopup>(null, ("collectableImage", Make<Image>()), ("rewardHolder", new GameObject("holder").transform));
                var text = Make<TextMeshProUGUI>();
                var reward = Make<UIChestReward>(null, ("coinIcon", Make<Image>()), ("coinAmountText", text), ("collectibleIcon", Make<Image>()),
                    ("chestRewardPopup", popup), ("chestManager", room));
                reward.gameObject.SetActive(false);
                popup.gameObject.SetActive(false);
                var animator = Make<Animator>();
                return (Make<UIChest>(null, ("animator", animator), ("chestManager", room), ("chestReward", reward)), animator, text, popup.gameObject);
            }

            var (first, animator, text, popup) = Chest();
            first.OnButtonPressed();
            first.OnButtonPressed();
            Assert.Equal("Shake", animator.lastTrigger);
            EngineHost.RunFor(0.4f);
            Assert.Equal("Open", animator.lastTrigger);
            Assert.Equal("+50", text.text);
            EngineHost.RunFor(1.5f);
            Assert.True(popup.activeSelf);
            for (int i = 0; i < 3; i++) room.NextState();
            EngineHost.RunFor(1.1f);
            Assert.False(popup.activeSelf);

            (first, _, text, _) = Chest();
            first.OnButtonPressed();
            EngineHost.RunFor(0.4f);
            Assert.Equal("+100", text.text);
            Assert.Equal(new[] { "FirebaseAnalytics.LogEvent(ChestOpened, ChestType=Coin, ChestCount=1)", "FirebaseAnalytics.LogEvent(ChestOpened, ChestType=Coin, ChestCount=2)" },
                EngineHost.Log.Where(l => l.Contains("ChestOpened")));
        }

        [Fact]
        public void PlayerTakesEachLevelKeyOnceAndTheLastKeyBringsAChest()
        {
            var handler = new GameObject("keys");
            handler.SetActive(false);
            var took = 0;
            var unlockers = new[] { 0f, 5f }.Select(x =>
            {
                var key = new GameObject("key", typeof(BoxCollider), typeof(ParticleSystem));
                key.GetComponent<BoxCollider>().isTrigger = true;
                key.transform.SetParent(handler.transform);
                key.transform.position = new Vector3(x, 0, 0);
                var unlocker = key.AddComponent<ChestUnlocker>();
                EngineHost.SetField(unlocker, "stars", key.GetComponent<ParticleSystem>());
                unlocker.OnKeyTook += () => took++;
                return unlocker;
            }).ToArray();
            EngineHost.SetField(handler.AddComponent<KeyHandler>(), "chestPrefab", EngineHost.Prefab("Chest"));
            handler.SetActive(true);
            new GameObject("ai", typeof(CharacterController));
            var player = new GameObject("player", typeof(CharacterController)) { tag = "Player" };
            player.transform.position = new Vector3(0, 0, 20);
            EngineHost.Step();
            Assert.Equal(0, took);

            player.transform.position = Vector3.zero;
            EngineHost.Step();
            player.transform.position = new Vector3(0, 0, 20);
            EngineHost.RunFor(1f);
            Assert.Equal(1, took);
            Assert.True(unlockers[0].GetComponent<ParticleSystem>().isPlaying);
            Assert.Null(handler.transform.Find("Chest(Clone)"));
            Assert.Equal(SaveSystem.Level, SaveSystem.LastKeyTookLevelIndex);

            player.transform.position = new Vector3(5, 0, 0);
            EngineHost.Step();
            Assert.Equal(2, took);
            Assert.NotNull(handler.transform.Find("Chest(Clone)"));
        }
    }
}
