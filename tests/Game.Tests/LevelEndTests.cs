/*
 * Sets up level-end scenes and checks what happens when a player reaches the end, falls off, or is
 * revived, as well as AI standings, destroyers, the bonus end and the camera follow. Level builds
 * the level hierarchy, camera, player body and canvases, and it stores body and the canvases in
 * fields for the assertions to read. Player calls Level and then wires PlayerLevelEndBehaviour to
 * the body, a spawn point, the level settings and an end animator, which it keeps in endModel.
 * Atlas and Trigger are internal static so that LevelResultTests can build the same end triggers.
 */
using System;
using GameCore;
using SuperPupSystems.Helper;
using UnityEngine;
using VELMELIX;
using VELMELIX.Actions.Movement;
using VELMELIX.Controllers.Playables;
using VELMELIX.Controllers.UI;
using VELMELIX.Core;
using VELMELIX.Actions.Events.Environment.LevelEnd;
using VELMELIX.Data;
using VELMELIX.Data.ThirdParty.GameAnalytics;
using VELMELIX.Entity;
using VELMELIX.Entity.Collectibles.Collectors;
using VELMELIX.Entity.Destroyers;
using VELMELIX.Entity.Environment;
using VELMELIX.Entity.Environment.LevelEnd;
using VELMELIX.Entity.Gravitational;
using VELMELIX.GoldenRush;
using VELMELIX.Sound;
using VELMELIX.UI.Stage.Visuals.UIAnim;
using VELMELIX.UI.New;
using VELMELIX.Utility;
using TMPro;
using Xunit;

namespace Game.Tests
{
    using ColorSelector = VELMELIX.Entity.Environment.ColorSelector;

    public class LevelEndTests : EngineTest
    {
        /// <summary>
        /// These are set by Level and stay null in tests that never call it.
        /// </summary>
        private GameObject gameCanvas, endCanvas, reviveCanvas;
        private Animator endModel;
        private GameObject body;

        [Fact]
        public void EndStageAreaColoursItsMaterialAndPlaysItsAnimations()
        {
            var area = new GameObject("area", typeof(MeshRenderer));
            // There are two materials, so the test can show that only the one at materialIndex 1
            // is recoloured.
            area.GetComponent<Renderer>().sharedMaterials = new[] { new Material(Shader.Find("Standard")), new Material(Shader.Find("Standard")) };
            var anim = new GameObject("anim").AddComponent<Animation>();
            anim.gameObject.SetActive(false);
            var changer = area.AddComponent<EndStageAreaChanger>();
            EngineHost.SetField(changer, "materialIndex", 1);
            EngineHost.SetField(changer, "anims", new[] { anim });
            changer.ChangeColor(Color.red);
            Assert.Equal(Color.red, area.GetComponent<Renderer>().materials[1].GetColor("_Color"));
            // Material 0 must keep its own colour.
            Assert.NotEqual(Color.red, area.GetComponent<Renderer>().materials[0].GetColor("_Color"));
            Assert.True(anim.gameObject.activeSelf);
            Assert.True(anim.isPlaying);
        }

        private static Transform Child(Transform parent, string name = "n")
        {
            var t = new GameObject(name).transform;
            t.SetParent(parent);
            return t;
        }

        /// <summary>
        /// The material is set to half the atlas colour, so tests can tell the atlas colour and the
        /// material colour apart; for red they are (1,0,0,1) and (0.5,0,0,0.5).
        /// </summary>
        internal static AtlasHolderSO Atlas(Color c)
        {
            var atlas = ScriptableObject.CreateInstance<AtlasHolderSO>();
            EngineHost.SetField(atlas, "color", c);
            EngineHost.SetField(atlas, "mat", new Material(Shader.Find("Standard")) { color = c * 0.5f });
            return atlas;
        }

        /// <summary>
        /// `if (endAtlas)` uses Unity's object truth test, so an EndCube is added only when an
        /// atlas is passed; without one, the object is a plain trigger box.
        /// </summary>
        internal static GameObject Trigger(Vector3 at, AtlasHolderSO endAtlas = null)
        {
            var go = new GameObject("trigger");
            go.AddComponent<BoxCollider>().isTrigger = true;
            go.transform.position = at;
            if (endAtlas) EngineHost.SetField(go.AddComponent<EndCube>(), "atlasHolderSO", endAtlas);
            return go;
        }

        /// <summary>
        /// Builds characterHolder/n/n/c; c gets one empty child and then d; d gets one empty child
        /// and then the EndStageHolder, whose extra child is only created to reach the holder
        /// through .parent.
        /// </summary>
        private Transform Level()
        {
            var level = new GameObject("level").AddComponent<LevelMotionEngine>();
            level.characterHolder = Child(level.transform);
            var c = Child(Child(Child(level.characterHolder)));
            Child(c);
            var d = Child(c);
            Child(d);
            Child(Make<EndStageHolder>(null, ("renderers", new Renderer[0])).transform).parent.SetParent(d);
            // A tagged camera carrying CameraZoom and CameraFollow, which the camera-follow and
            // bonus tests move through.
            new GameObject("camera", typeof(Camera), typeof(CameraZoom), typeof(CameraFollow)).tag = "MainCamera";
            body = new GameObject("body", typeof(CharacterController), typeof(PlayerController), typeof(GravityHolder), typeof(PlayerCharacterCollectibleHandler), typeof(ColorSelector));
            body.GetComponent<ColorSelector>().Change(Atlas(Color.blue));
            (gameCanvas, endCanvas, reviveCanvas) = (new GameObject(), new GameObject(), new GameObject());
            endCanvas.SetActive(false);
            reviveCanvas.SetActive(false);
            // Only gameCanvas is left active, and UIManager gets the three canvases by field name.
            Make<UIManager>(null, ("gameCanvas", gameCanvas), ("endCanvas", endCanvas), ("reviveCanvas", reviveCanvas));
            return level.transform;
        }

        internal GameObject Player()
        {
            var rig = Child(Level(), "rig").gameObject;
            rig.SetActive(false);
            rig.AddComponent<Rigidbody>();
            body.transform.SetParent(rig.transform);
            var end = rig.AddComponent<PlayerLevelEndBehaviour>();
            var spawn = Make<SpawnPoint>();
            spawn.transform.position = new Vector3(0, 5, 100);
            var level = Make<LevelSettings>();
            // objective 5 and bonusReward 30 are the values the reward cases in the theory below
            // are measured against.
            level.objective = 5;
            level.bonusReward = 30;
            endModel = Make<Animator>();
            foreach (var (field, value) in new (string, object)[] { ("player", body.transform), ("playerT", rig.transform), ("animator", endModel), ("_spawnPoint", spawn), ("level", level),
                         ("crowdManager", Make<CrowdManager>()), ("currencyProcessor", Make<CurrencyProcessor>()), ("ps", new GameObject().AddComponent<ParticleSystem>()) })
                EngineHost.SetField(end, field, value);
            rig.SetActive(true);
            return rig;
        }

        [Theory]
        [InlineData(7, "special", 50)]
        [InlineData(3, "typic", 30)]
        public void PlayerReachingTheEndStandsAtTheSpawnPointAndIsPaidAtTheWinScreen(int blocks, string animation, int reward)
        {
            var rig = Player();
            body.GetComponent<CharacterCollectibleHandler>().HandleCollect(null, default, blocks);
            var paid = 0;
            Action<int, float> onReward = (amount, time) => paid = amount;
            PlayerLevelEndBehaviour.OnRewardMany += onReward;
            var ends = 0;
            Action onGameEnd = () => ends++;
            EventDelegator.RegisterEvent(GameFlow.GameEnd, onGameEnd);
            // A separate racer whose movement must be disabled when the game ends.
            var racer = new GameObject("racer", typeof(MovementBase), typeof(ActionSchduler), typeof(ActionController));
            // One frame lets the racer's components start before its movement action is begun.
            EngineHost.Step();
            racer.GetComponent<ActionController>().StartAction(ActionType.Movement);
            body.GetComponent<PlayerController>().jumpHeight = 9;
            // The rig is moved to z=10 and a red end trigger is placed at the same spot.
            Trigger(rig.transform.position = new Vector3(0, 0, 10), Atlas(Color.red));
            EngineHost.RunFor(0.5f);
            PlayerLevelEndBehaviour.OnRewardMany -= onReward;
            EventDelegator.UnRegisterEvent(GameFlow.GameEnd, onGameEnd);
            // GameEnd fires once and the racer's MovementBase is switched off.
            Assert.True(ends == 1 && !racer.GetComponent<MovementBase>().enabled);
            Assert.Equal(new Vector3(0, 5, 100), body.transform.position);
            Assert.True(!body.activeSelf && body.GetComponent<PlayerController>().jumpHeight == 0);
            Assert.True(endCanvas.activeSelf && !gameCanvas.activeSelf);
            Assert.Equal(animation, endModel.lastTrigger);
            Assert.Equal(reward, paid);
        }

        [Theory]
        [InlineData(false, 1)]
        [InlineData(true, 0)]
        public void PlayerFallingRestartsTheLevelUnlessARewardedAdOpensTheReviveScreen(bool ad, int restarts)
        {
            var loads = 0;
            EngineHost.RegisterScene(0, "level", () => loads++);
            Player();
            Make<LevelManager>();
            Make<MainMenu>();
            UnityAdsManager.SetAdAvailable(ad);
            // The player stands at the origin, so a DeadPlayer-tagged trigger there counts as
            // falling off.
            Trigger(Vector3.zero).tag = "DeadPlayer";
            EngineHost.Run(2);
            Assert.Equal(restarts, loads);
            Assert.Equal(ad, reviveCanvas.activeSelf);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ReviveScreenNoLosesAndRestartsTheLevelAndRvWinsItWithTheDoubledRewardOnlyAfterACompletedVideo(bool rv)
        {
            var (loads, finished) = (0, "");
            // Appends each result as "True" or "False", so an extra or a missing finish changes
            // the string.
            Action<bool> onFinish = won => finished += won;
            WinLoseController.OnLevelFinish += onFinish;
            // The scene builder counts each build of scene 0 and creates the player there; the end
            // action collects 3 blocks, makes an ad available and drops the player into a
            // DeadPlayer trigger, which opens the revive screen.
            var end = LevelResultTests.EndScene(true, () => { loads++; Player(); Make<LevelManager>(); Make<MainMenu>(); }, () =>
            {
                body.GetComponent<CharacterCollectibleHandler>().HandleCollect(null, default, 3);
                UnityAdsManager.SetAdAvailable(true);
                Trigger(Vector3.zero).tag = "DeadPlayer";
                EngineHost.Run(2);
            });
            // A load of level 3 adds 10, so loads tells the two outcomes apart: 11 is the first
            // scene-0 load plus level 3 after winning, and 2 is the first load plus a restart
            // after losing.
            EngineHost.RegisterScene(3, "Level3", () => loads += 10);
            EngineHost.Log.Clear();
            // While no rewarded video is available, pressing RV must not move on to the end
            // screen.
            IronSourceMediation.SetRewardAvailable(false);
            var button = Make<ReviveRVButton>();
            button.OnClick();
            Assert.False(endCanvas.activeSelf);
            IronSourceMediation.SetRewardAvailable(true);
            if (rv) button.OnClick();
            else Make<ReviveNoButton>().OnClick();
            EngineHost.RunFor(1f);
            Assert.False(reviveCanvas.activeSelf);
            // In both cases the end screen's no-thanks button then has to finish the level.
            end.WinNoThanksButton();
            EngineHost.RunFor(3f);
            WinLoseController.OnLevelFinish -= onFinish;
            Assert.Equal(rv.ToString(), finished);
            Assert.Equal(rv ? 11 : 2, loads);
            // Winning through the video expects 160 coins; losing expects none.
            Assert.Equal(rv ? 160 : 0, PlayerPrefs.GetInt("Coins"));
            Assert.DoesNotContain(EngineHost.Log, l => l.StartsWith("Exception"));
        }

        [Fact]
        public void AIReachingAStandingsStageKicksOutEndsAndRecoloursOnlyItself()
        {
            // The stage counter starts at 0, so reaching the standings stage must raise it to 1.
            VELMELIXUserData.CurrentStage = 0;
            Make<GameAnalyticsManager>();
            var ai = Child(Level(), "ai").gameObject;
            // Player input starts disabled, so a kick-out of the player can be seen when it is
            // switched back on.
            var input = body.AddComponent<PlayerMovementController>();
            input.enabled = false;
            ai.AddComponent<Rigidbody>();
            ai.AddComponent<BoxCollider>();
            // The AI's ColorSelector sits on a child together with its collectible handler, and it
            // should take the end atlas while the player's stays blue.
            var aiColour = Child(ai.transform).gameObject.AddComponent<ColorSelector>();
            aiColour.gameObject.AddComponent<AICharacterCollectibleHandler>();
            ai.AddComponent<AILevelEndBehaviour>();
            var reported = (Color.clear, Color.clear);
            var kickOuts = 0;
            Action<Color, Color> onFall = (c, m) => reported = (c, m);
            Action onKickOut = () => kickOuts++;
            AILevelEndBehaviour.OnDestroyFromFall += onFall;
            AILevelEndBehaviour.OnPlayerKickOut += onKickOut;
            var atlas = Atlas(Color.red);
            var end = Trigger(Vector3.zero, atlas);
            // The end trigger is moved under a new root object.
            end.transform.SetParent(Child(null));
            EngineHost.SetField(end.AddComponent<StandingStage>(), "standingText", Make<TextMeshProUGUI>());
            EngineHost.RunFor(0.5f);
            AILevelEndBehaviour.OnDestroyFromFall -= onFall;
            AILevelEndBehaviour.OnPlayerKickOut -= onKickOut;
            Assert.Equal(1, VELMELIXUserData.CurrentStage);
            Assert.Contains("TalvoRaAnalytics.NewProgressionEvent(Complete, 1)", EngineHost.Log);
            // The fall reports the atlas colour and the material colour, here (1,0,0,1) and
            // (0.5,0,0,0.5).
            Assert.Equal((Color.red, atlas.Mat.color), reported);
            Assert.True(kickOuts == 1 && input.enabled);
            Assert.Same(atlas, aiColour.CurrentColor);
            Assert.Equal(Color.blue, body.GetComponent<ColorSelector>().CurrentColor.Color);
        }

        [Fact]
        public void StandingsColourStagesInOrderShowMultipliersAndTheFirstCharacterWithBlocksEndsPerfectlyOnce()
        {
            var holder = Trigger(Vector3.zero);
            // The holder stays inactive until its stages and StandingHolder exist, so
            // StandingHolder finds all three when it wakes.
            holder.SetActive(false);
            var stages = new[] { Child(holder.transform), Child(holder.transform), Child(holder.transform) };
            var texts = new[] { Make<TextMeshProUGUI>(), Make<TextMeshProUGUI>(), Make<TextMeshProUGUI>() };
            // Stage 0 is at z=1, stage 1 at 0 and stage 2 at z=-1.
            stages[0].position = Vector3.forward;
            stages[2].position = Vector3.back;
            for (int i = 0; i < 3; i++)
            {
                stages[i].gameObject.AddComponent<MeshRenderer>();
                EngineHost.SetField(stages[i].gameObject.AddComponent<StandingStage>(), "standingText", texts[i]);
            }
            holder.AddComponent<StandingHolder>();
            holder.SetActive(true);
            var perfects = 0;
            PerfectExplodeHandler.OnEnd = (result, perfect) => perfects++;
            // The first character carries no child and the next two carry one; the perfect count
            // must read 0, 1 and 1, so only the first character with blocks ends perfectly.
            foreach (var blocks in new[] { false, true, true })
            {
                var character = new GameObject("c", typeof(Rigidbody), typeof(BoxCollider));
                EngineHost.SetField(character.AddComponent<PlayerCharacterCollectibleHandler>(), "perfectScratch", EngineHost.Prefab("scratch"));
                if (blocks) Child(character.transform);
                EngineHost.Step();
                Assert.Equal(blocks ? 1 : 0, perfects);
            }
            PerfectExplodeHandler.OnEnd = null;
            for (int i = 0; i < 3; i++)
            {
                Assert.Equal(Dev.MainColors.StandingStageColors[i], stages[i].GetComponent<Renderer>().material.color);
                // The multiplier texts read "2 X", "3 X" and "4 X" in child order.
                Assert.Equal($"{i + 2} X", texts[i].text);
            }
        }

        [Fact]
        public void DestroyerEliminatesOnItsOwnStageOnlyAndOtherwiseReleasesGravity()
        {
            var character = new GameObject("ai", typeof(Rigidbody), typeof(GravityHolder), typeof(PlayerCharacterCollectibleHandler));
            // The character starts kinematic, so the Dead1 destroyer's Animate(0) can be seen
            // releasing gravity without eliminating it.
            character.GetComponent<Rigidbody>().isKinematic = true;
            var destroyer = Child(character.transform).gameObject.AddComponent<AICharacterDestroyer>();
            destroyer.gameObject.tag = "Dead1";
            var eliminated = 0;
            EliminationEvents.OnEliminated = () => eliminated++;
            destroyer.Animate(0);
            Assert.Equal(0, eliminated);
            Assert.False(character.GetComponent<Rigidbody>().isKinematic);
            // Animate(1) eliminates exactly once.
            destroyer.Animate(1);
            EliminationEvents.OnEliminated = null;
            Assert.Equal(1, eliminated);
        }

        [Fact]
        public void BonusEndRaisesOnBonusEndAfterTheZoomAndTheBonusTimer()
        {
            var level = Level();
            Child(body.transform).gameObject.AddComponent<UIFlavor>();
            Make<SoundManager>();
            Make<UIBonusTimer>();
            var golden = Make<GoldenRushManager>();
            golden.goldenCorridorController = Make<GoldenCorridorController>();
            var outro = new GameObject();
            outro.SetActive(false);
            // The outro sits under an inactive parent, and that parent must be active when the
            // bonus ends.
            golden.uiGoldenStageOutro = Child(outro.transform).gameObject.AddComponent<UIGoldenStageOutro>();
            Child(level).gameObject.AddComponent<BonusLevelEndBehaviour>();
            var ended = false;
            Action<bool> onEnd = b => ended = b;
            BonusLevelEndBehaviour.OnBonusEnd += onEnd;
            CollectItemHelper.BonusChainSuccess();
            // Four seconds in, OnBonusEnd has not fired yet; it has fired by five seconds.
            EngineHost.RunFor(4f);
            Assert.False(ended);
            EngineHost.RunFor(1f);
            BonusLevelEndBehaviour.OnBonusEnd -= onEnd;
            Assert.True(ended && outro.activeSelf && !golden.goldenCorridorController.gameObject.activeSelf);
        }

        [Fact]
        public void CameraFollowsThePlayerKeepingItsOffset()
        {
            Level();
            var camera = Camera.main.transform;
            camera.position = new Vector3(0, 10, -10);
            EngineHost.Step();
            body.transform.position = new Vector3(3, 0, 20);
            EngineHost.RunFor(3f);
            // After the body moves to (3,0,20), the camera should settle at body plus offset,
            // (3,10,10), within 0.01.
            Assert.True(Vector3.Distance(new Vector3(3, 10, 10), camera.position) < 0.01f);
        }
    }
}
