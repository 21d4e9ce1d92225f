/*
 * Covers the key-and-chest flow: collecting level keys, reaching the chest room from a won level,
 * opening chests with keys, getting extra keys from a rewarded video, and leaving through No
 * Thanks. Room wires up a ChestManager with three keys, its ad, continue and No Thanks buttons,
 * and a row of three key images. It records every key-count change in keys. Chest builds one chest
 * with its reward, popup and animator. Keys builds key unlockers under an inactive KeyHandler
 * object and activates it once the chest prefab is set. Coin totals are read from PlayerPrefs and
 * events from the engine log.
 */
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
        /// <summary>
        /// Every value raised by OnKeyAmountChanged, in order, for the room built by Room.
        /// </summary>
        private readonly List<int> keys = new List<int>();
        private readonly Sprite filled = new Sprite();
        private Button adButton, continueButton, noThanks;
        private Image[] keyRow;

        private ChestManager Room(Transform canvas)
        {
            // The button is created with the chest ad component already attached, so that
            // component can be passed straight to the manager.
            adButton = new GameObject("ad", typeof(Button), typeof(UIChestAdButton)).GetComponent<Button>();
            continueButton = Make<Button>();
            new GameObject("label", typeof(TextMeshProUGUI)).transform.SetParent(continueButton.transform);
            noThanks = Make<Button>();
            var holder = Make<UINoThanksHolder>(null, ("noThanksButton", noThanks), ("showAutomatic", true));
            var room = Make<ChestManager>("room", ("maxKeyCount", 3), ("adButton", adButton.GetComponent<UIChestAdButton>()),
                ("noThanksHolder", holder), ("continueButton", continueButton));
            room.OnKeyAmountChanged += keys.Add;
            var row = Make<UIChestKeyLayout>(null, ("chestManager", room), ("filledKey", filled));
            keyRow = Enumerable.Range(0, 3).Select(i => new GameObject("key", typeof(Image)).GetComponent<Image>()).ToArray();
            // The key images go under the layout, and the room, layout and holder go under the
            // chest canvas.
            foreach (var t in new Component[] { room, row, holder }.Concat(keyRow)) t.transform.SetParent(t is Image ? row.transform : canvas);
            return room;
        }

        /// <summary>
        /// The reward and the popup start inactive. The returned tuple holds the chest, its
        /// animator, the coin amount text and the popup object.
        /// </summary>
        private static (UIChest, Animator, TextMeshProUGUI, GameObject) Chest(ChestManager room)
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

        [Fact]
        public void AWonLevelWithAllItsKeysTakenLeadsToTheRoomWhereEachChestUsesAKeyPaysOnceAndNoThanksGoesOn()
        {
            IronSourceMediation.SetRewardAvailable(false);
            ChestManager room = null;
            // Builds a won end scene. The callback adds three keys at x = 0, a player tagged
            // "Player", and a chest canvas that starts hidden.
            var end = LevelResultTests.EndScene(true, () =>
            {
                Keys(0f, 0f, 0f);
                new GameObject("player", typeof(CharacterController)) { tag = "Player" };
                var canvas = new GameObject("chests");
                Make<UIManager>(null, ("chestCanvas", canvas));
                room = Room(canvas.transform);
                canvas.SetActive(false);
            });
            // Scene 3 is registered as the next scene. Pressing No Thanks on the win screen and
            // waiting 2.1 seconds should open the room with 3 keys, all three key images filled
            // and the continue button disabled.
            EngineHost.RegisterScene(3, "Level3", () => { });
            end.WinNoThanksButton();
            EngineHost.RunFor(2.1f);
            Assert.Equal(new[] { 3 }, keys);
            Assert.All(keyRow, k => Assert.Same(filled, k.sprite));
            Assert.False(continueButton.interactable);
            var coins = PlayerPrefs.GetInt("Coins");

            // Creates six chests. Chest 0 is pressed once here and again in the loop, so a second
            // press on an already opened chest must not use a key.
            var chests = Enumerable.Range(0, 6).Select(_ => Chest(room)).ToArray();
            chests[0].Item1.OnButtonPressed();
            for (int i = 0; i < 4; i++)
            {
                chests[i].Item1.OnButtonPressed();
                EngineHost.RunFor(0.4f);
            }
            // Chests 0 to 2 pay 50, 100 and 25, which is 175 coins in all. Chest 3, pressed with
            // no keys left, shows no amount and never triggers its animator.
            Assert.Equal(new[] { "+50", "+100", "+25", "" }, chests.Take(4).Select(c => c.Item3.text));
            Assert.Null(chests[3].Item2.lastTrigger);
            Assert.Equal(new[] { 3, 2, 1, 0 }, keys);
            Assert.All(keyRow, k => Assert.Null(k.sprite));
            // After the payout time, the coins have risen by 175, the reward popup is closed, and
            // the ad, continue and No Thanks buttons are all available.
            EngineHost.RunFor(1.5f);
            Assert.Equal(coins + 175, PlayerPrefs.GetInt("Coins"));
            Assert.False(chests[0].Item4.activeSelf);
            Assert.True(adButton.gameObject.activeSelf && continueButton.interactable && noThanks.gameObject.activeInHierarchy);

            // Without an available video, keys stays at four entries, so no key is granted, and
            // the ad button becomes non-interactable. Once a video is available, a single step
            // makes it interactable again.
            var ads = adButton.gameObject.AddComponent<ChestAdManager>();
            ads.ShowExtraKeyAdd();
            Assert.True(keys.Count == 4 && !adButton.interactable);
            IronSourceMediation.SetRewardAvailable(true);
            EngineHost.Step();
            Assert.True(adButton.interactable);
            // This request grants three keys, so chests 3 to 5 open. The total rises to 500,
            // meaning these three pay 325, and six ChestOpened events are logged in all.
            ads.ShowExtraKeyAdd();
            for (int i = 3; i < 6; i++)
            {
                chests[i].Item1.OnButtonPressed();
                EngineHost.RunFor(0.4f);
            }
            EngineHost.RunFor(1.5f);
            Assert.Equal(new[] { 3, 2, 1, 0, 3, 2, 1, 0 }, keys);
            Assert.Equal(coins + 500, PlayerPrefs.GetInt("Coins"));
            Assert.Equal(6, EngineHost.Log.Count(l => l.Contains("LogEvent(ChestOpened")));

            // No Thanks logs a give-up event with Ad_type=Chest and loads scene 3.
            noThanks.onClick.Invoke();
            EngineHost.Step();
            Assert.Contains("FirebaseAnalytics.LogEvent(NoThanksGiveUp, Ad_type=Chest)", EngineHost.Log);
            Assert.Equal(3, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        }

        /// <summary>
        /// Keys at the given x positions share one parent that stays inactive until the KeyHandler
        /// is added and given the chest prefab.
        /// </summary>
        private static ChestUnlocker[] Keys(params float[] xs)
        {
            var handler = new GameObject("keys");
            handler.SetActive(false);
            var unlockers = xs.Select(x =>
            {
                var key = new GameObject("key", typeof(BoxCollider), typeof(ParticleSystem));
                key.GetComponent<BoxCollider>().isTrigger = true;
                key.transform.SetParent(handler.transform);
                key.transform.position = new Vector3(x, 0, 0);
                var unlocker = key.AddComponent<ChestUnlocker>();
                EngineHost.SetField(unlocker, "stars", key.GetComponent<ParticleSystem>());
                return unlocker;
            }).ToArray();
            EngineHost.SetField(handler.AddComponent<KeyHandler>(), "chestPrefab", EngineHost.Prefab("Chest"));
            handler.SetActive(true);
            return unlockers;
        }

        [Fact]
        public void PlayerTakesEachLevelKeyOnceAndTheLastKeyBringsAChest()
        {
            // An untagged character controller at the origin sits on key 0. The player starts 20
            // units away, so no key is taken on the first step.
            var took = 0;
            var unlockers = Keys(0f, 5f);
            foreach (var unlocker in unlockers) unlocker.OnKeyTook += () => took++;
            var handler = unlockers[0].transform.parent;
            new GameObject("ai", typeof(CharacterController));
            var player = new GameObject("player", typeof(CharacterController)) { tag = "Player" };
            player.transform.position = new Vector3(0, 0, 20);
            EngineHost.Step();
            Assert.Equal(0, took);

            // One step at the key takes it. Moving away and waiting a second keeps the count at 1.
            // The key's stars play, no chest appears, and the level is not yet saved as the last
            // key level.
            player.transform.position = Vector3.zero;
            EngineHost.Step();
            player.transform.position = new Vector3(0, 0, 20);
            EngineHost.RunFor(1f);
            Assert.Equal(1, took);
            Assert.True(unlockers[0].GetComponent<ParticleSystem>().isPlaying);
            Assert.Null(handler.Find("Chest(Clone)"));
            Assert.NotEqual(SaveSystem.Level, SaveSystem.LastKeyTookLevelIndex);

            // The second and last key spawns a chest under the handler and saves the current level
            // as the last key level.
            player.transform.position = new Vector3(5, 0, 0);
            EngineHost.Step();
            Assert.Equal(2, took);
            Assert.NotNull(handler.Find("Chest(Clone)"));
            Assert.Equal(SaveSystem.Level, SaveSystem.LastKeyTookLevelIndex);
        }
    }
}
