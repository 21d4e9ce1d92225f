/*
 * Checks skin choice, unlocking, reward picking and skin progress, with PlayerPrefs and SaveLoad
 * carrying state between a first and a second build of the same pieces, which stands for a
 * restart. Shop starts an UnlockManager over card containers and records what OnSaveDataHandled
 * reported. Player returns a function telling which of four skin children is shown, and
 * SkinProgress wires the progress panel for the claim tests.
 */
using System;
using System.Linq;
using Assets.Scripts.Data;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using VELMELIX.Entity.CharacterGfxes;
using VELMELIX.UI;
using Xunit;
using InUse = Unlockable.UnlockableState;

namespace Game.Tests
{
    public class SkinTests : EngineTest
    {
        /// <summary>
        /// Made for each test before anything else, since xUnit builds a fresh instance per test,
        /// so the Blobs skin list exists for later lookups.
        /// </summary>
        private readonly MaterialCollectionSkinController hub;
        private int[] handled;

        public SkinTests() => hub = Make<MaterialCollectionSkinController>(null, ("skins", Resources.LoadAll<SkinObject>("Blobs")));

        private void OnSaveDataHandled(int skin, int collectable) => handled = new[] { skin, collectable };

        private UnlockManager Shop()
        {
            // Makes a parent named after T with count children that each carry a T; 4, 3 and 3
            // cards are the list lengths the first run saves.
            GameObject Cards<T>(int count) where T : Component
            {
                var main = new GameObject(typeof(T).Name);
                for (int i = 0; i < count; i++) new GameObject("card" + i, typeof(T)).transform.SetParent(main.transform);
                return main;
            }

            var shop = Make<UnlockManager>("shop", ("skinMain", Cards<SkinSelector>(4)), ("collectableMain", Cards<CollectableSelector>(3)), ("colorMain", Cards<ColorSelector>(3)));
            // The event is static, so the handler stays attached only for the start frame;
            // otherwise handled would keep being overwritten after Shop returns.
            UnlockManager.OnSaveDataHandled += OnSaveDataHandled;
            EngineHost.Step();
            UnlockManager.OnSaveDataHandled -= OnSaveDataHandled;
            return shop;
        }

        [Fact]
        public void FirstRunSavesTheListsAndPutsItemZeroOfEachInUse()
        {
            var shop = Shop();
            Assert.Equal(new[] { 4, 3, 3 }, new[] { SaveLoad.LoadSkins().Length, SaveLoad.LoadCollectables().Length, SaveLoad.LoadColors().Length });
            Assert.Equal("Blob", shop.GetSkinObject(1).SkinName);
            // One item of each kind starts in use; for colors that is the last ColorChange loaded
            // from Colors.
            Assert.Equal(new[] { InUse.InUse, InUse.InUse, InUse.InUse }, new[] { shop.GetSkinObject(1).state, shop.GetCollectableObject(2).state, Resources.LoadAll<ColorChange>("Colors").Last().state });
            Assert.Equal(new[] { 0, 0 }, handled);
        }

        [Fact]
        public void ChosenSkinIsInUseAndStaysSoAfterARestart()
        {
            var shop = Shop();
            var before = shop.GetSkinObject(1);
            // Only one skin stays in use: the previous one drops back to Unlocked.
            shop.ChangeItemValue(1, 2, InUse.InUse);
            Assert.Equal(InUse.Unlocked, before.state);
            Assert.Equal(InUse.InUse, shop.GetLockedSkin(2).state);
            Assert.Equal(2, SaveLoad.savedGame.lastUsedSkinIndex);

            // The second shop reads what the first saved, so Robot comes back in use and the event
            // reports skin 2 and collectable 0.
            var again = Shop();
            Assert.Equal("Robot", again.GetSkinObject(1).SkinName);
            Assert.Equal(InUse.InUse, again.GetSkinObject(1).state);
            Assert.Equal(new[] { 2, 0 }, handled);
        }

        [Fact]
        public void ClaimedSkinIsStillUnlockedAfterARestart()
        {
            var shop = Shop();
            shop.ClaimSkin(shop.GetLockedSkin(2));
            var saved = PlayerPrefs.GetString("Blobs");
            Assert.Contains("Robot", saved);
            // Only the Blobs string survives the reset, so the rebuilt shop must learn the unlocks
            // from it alone; NotSame below shows the skins are fresh objects.
            EngineHost.Reset();
            PlayerPrefs.SetString("Blobs", saved);
            Make<MaterialCollectionSkinController>(null, ("skins", Resources.LoadAll<SkinObject>("Blobs")));
            var again = Shop();
            Assert.NotSame(shop.GetLockedSkin(2), again.GetLockedSkin(2));
            // Skin 0 was unlocked from the start and skin 2 by the claim.
            Assert.Equal(new[] { true, false, true, false }, Enumerable.Range(0, 4).Select(i => again.GetLockedSkin(i).unlocked));
        }

        [Fact]
        public void SkinRewardTakesLastLockedPremiumThenALockedOneThenSkinZero()
        {
            var shop = Shop();
            // Unlocking each pick traces the rule: 3, then 2, then 1 while any is locked, and 0
            // once none is.
            foreach (var expected in new[] { 3, 2, 1, 0 })
            {
                shop.SelectPremiumSkin();
                Assert.Equal(expected, SaveLoad.savedGame.lastUsedSkinIndex);
                shop.GetLockedSkin(expected).unlocked = true;
            }
            Assert.True(shop.selectedSkinRV);
        }

        [Fact]
        public void PlayerShowsTheSavedThenTheChosenSkinAndSkinImagesFollowTheirSkin()
        {
            var shown = Player();
            // Set before the shop starts, so the player, built earlier, must show skin 2.
            SaveLoad.savedGame.lastUsedSkinIndex = 2;
            Shop();
            Assert.Equal(2, shown());

            var skin = hub.GetSkinObject(SkinType.Premium);
            var icon = new GameObject("icon", typeof(Image));
            icon.AddComponent<UISkinSetter>();
            Assert.Same(skin.SkinSprite, icon.GetComponent<Image>().sprite);
            skin.SkinSprite = new Sprite();
            // Selecting card 1 refreshes the icon from the replaced sprite and switches the player
            // to skin 1.
            GameObject.Find("SkinSelector").transform.GetChild(1).GetComponent<SkinSelector>().OnCardSelect();
            Assert.Same(skin.SkinSprite, icon.GetComponent<Image>().sprite);
            Assert.Equal(1, shown());
            var player = GameObject.Find("player");
            player.SetActive(false);
            player.SetActive(true);
            Assert.NotNull(GameObject.Find("gfx"));
        }

        private UISkinProgressButton button;
        private TextMeshProUGUI reward, progressText;

        /// <summary>
        /// Calling this again within a test stands for a restart; the skin list is sorted by
        /// unlockLevel, which puts King first.
        /// </summary>
        private UISkinProgress SkinProgress()
        {
            Shop();
            Make<ShopTabHolder>(null, ("skinList", Resources.LoadAll<SkinObject>("Blobs").OrderBy(skin => skin.unlockLevel).ToList()));
            button = Make<UISkinProgressButton>();
            var progress = Make<UISkinProgress>(null, ("silhoutte", Make<Image>()), ("realImage", Make<Image>()), ("progressText", progressText = Make<TextMeshProUGUI>()),
                ("rewardText", reward = Make<TextMeshProUGUI>()), ("skinProgressButton", button), ("skinCanvas", Make<Canvas>()));
            button.transform.SetParent(progress.transform);
            EngineHost.Step();
            return progress;
        }

        private void SkinProgressManagers()
        {
            Make<AdManager>();
            Make<SkinRVAdsManager>();
            Make<SkinPanelManager>();
        }

        [Fact]
        public void SkinProgressSurvivesARestartAFullSkinIsClaimedIntoUseOnceAndTheNextSkipsClaimedOnes()
        {
            var shown = Player();
            SkinProgressManagers();

            SkinProgress().ProgressSkin();
            // One step is saved as a fraction; rounded to a percent it must be 5, 10, 15 or 20,
            // which is not yet enough to claim.
            var saved = PlayerPrefs.GetFloat("King");
            Assert.Contains((int)Math.Round(saved * 100), new[] { 5, 10, 15, 20 });
            Assert.False(button.isClaim);

            var progress = SkinProgress();
            var king = ShopTabHolder.Instance.skinList[0];
            Assert.Equal(saved, king.SkinDropProgress.x);
            // From .25 a step of at least .05 passes the .28 target, so the panel turns claimable
            // and the saved value stops at .28.
            king.SkinDropProgress = new Vector2(.25f, .28f);
            progress.ProgressSkin();
            Assert.True(button.isClaim);
            Assert.Equal(.28f, PlayerPrefs.GetFloat("King"));

            // Claiming unlocks King and puts it in use as skin 3, which the player then shows, and
            // SkinIndex0 marks list entry 0 as claimed.
            button.OnButtonPressed();
            Assert.True(king.unlocked);
            Assert.Equal(InUse.InUse, king.state);
            Assert.Equal(3, SaveLoad.savedGame.lastUsedSkinIndex);
            Assert.Equal(3, shown());
            Assert.Equal(1, PlayerPrefs.GetInt("SkinIndex0"));
            progress = SkinProgress();
            Assert.Equal("Collect\nRobot", reward.text);

            // Marking entry 2 claimed makes SetNewSkinIndex choose again, moving the reward from
            // Robot to Blob.
            PlayerPrefs.SetInt("SkinIndex2", 1);
            progress.SetNewSkinIndex();
            Assert.Equal("Collect\nBlob", reward.text);
        }

        [Fact]
        public void AProgressStepCountsUpToTheNewTotalAndTheNextLevelMovesOn()
        {
            SkinProgressManagers();
            Make<MyFirebaseManager>();
            var holder = new GameObject("skin progress");
            Make<UIManager>(null, ("skinProgressCanvas", holder), ("interscFailHolder", new GameObject("fail")));
            // From .5, one step of .05 to .20 plus three seconds of counting leaves the text at 55
            // to 70.
            PlayerPrefs.SetFloat("King", .5f);
            var progress = SkinProgress();
            progress.ProgressSkin();
            EngineHost.RunFor(3f);
            Assert.Contains(int.Parse(progressText.text), new[] { 55, 60, 65, 70 });

            progress.NextLevel();
            Assert.False(holder.activeSelf);
            Assert.Equal(1, PlayerPrefs.GetInt("IndexOnList"));
        }

        /// <summary>
        /// The parent field is pointed at gfx itself; the returned function uses Single, so it
        /// throws unless exactly one skin child is active.
        /// </summary>
        private static Func<int> Player()
        {
            var player = new GameObject("player");
            var gfx = new GameObject("gfx").AddComponent<CharacterGFX>();
            gfx.transform.SetParent(player.transform);
            for (int i = 0; i < 4; i++) new GameObject("skin" + i).transform.SetParent(gfx.transform);
            EngineHost.SetField(gfx, "parent", gfx.transform);
            player.AddComponent<PlayerCharacterGFXSetter>();
            return () => Enumerable.Range(0, 4).Single(i => gfx.transform.GetChild(i).gameObject.activeSelf);
        }
    }
}
