/*
 * Drives the game flow through scene loads and frames: loading a level, restarting it, moving to
 * the next scene, switching from the game canvas to the revive canvas, moving between levels by
 * key, and drawing racer name tags. Each test registers scene builders with EngineHost, which run
 * when that build index loads, then advances frames with Run, Step or RunFor before asserting.
 * Handlers added to static events are removed again inside the test, so counts from one test
 * cannot leak into the next.
 */
using System.Linq;
using SupersonicWisdomSDK;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using VELMELIX.Core;
using VELMELIX.Entity;
using VELMELIX.Save;
using VELMELIX.SceneManagement;
using VELMELIX.UI;
using Xunit;

namespace Game.Tests
{
    public class GameFlowTests : EngineTest
    {
        [Fact]
        public void PlayableOnceASceneAfterTheSdkIsReadyAlsoAfterRestart()
        {
            int playable = 0;
            TutorialSwipe tutorial = null;
            // This builder runs on every load of scene 2, so after the restart the test works with
            // the objects of the second build.
            EngineHost.RegisterScene(2, "Level2", () =>
            {
                Make<SupersonicWisdom>();
                Make<GameManager>();
                Make<PlayerMovementController>();
                tutorial = new GameObject("tutorial", typeof(Animator)).AddComponent<TutorialSwipe>();
            });
            System.Action count = () => playable++;
            GameManager.Playable += count;
            LevelLoader.LoadLevel(2);
            EngineHost.Run(10);
            // Ten frames after one load, Playable has been raised exactly once.
            Assert.Equal(1, playable);
            Assert.Equal("Swipe", tutorial.GetComponent<Animator>().currentState);
            // The restart reloads the level, so Playable is raised a second time while the saved
            // level still reads 2.
            GameManager.Restart();
            EngineHost.Run(10);
            GameManager.Playable -= count;
            Assert.Equal(2, playable);
            Assert.Equal(2, SaveSystem.Level);
        }

        [Fact]
        public void NextSceneRaisesBeforeNewLevelCountsTheLevelUpAndLoadsIt()
        {
            int built = 0, before = 0;
            // built counts how many times scene 3 is constructed.
            EngineHost.RegisterScene(3, "Level3", () => built++);
            System.Action count = () => before++;
            GameManager.OnBeforeNewLevel += count;
            GameManager.LoadNextScene();
            EngineHost.Step();
            GameManager.OnBeforeNewLevel -= count;
            // A single LoadNextScene and one frame raise OnBeforeNewLevel once, build scene 3 once
            // and leave the saved level at 3.
            Assert.Equal((1, 1, 3), (before, built, SaveSystem.Level));
        }

        [Fact]
        public void ReviveOpensUnlessTheLevelIsInfinite()
        {
            // Each canvas is paired with the UIManager field of the same name, so Make can set all
            // three fields by name.
            var canvases = new[] { "gameCanvas", "endCanvas", "reviveCanvas" }.Select(n => (n, (object)new GameObject(n))).ToArray();
            // Only gameCanvas starts active.
            foreach (var c in canvases.Skip(1)) ((GameObject)c.Item2).SetActive(false);
            var ui = Make<UIManager>(null, canvases);
            var level = Make<LevelManager>();
            // While infinite is still unset, the switch hides the game canvas and shows only the
            // revive canvas.
            ui.GameToReviveCanvas();
            bool Active(int i) => ((GameObject)canvases[i].Item2).activeSelf;
            Assert.Equal((false, false, true), (Active(0), Active(1), Active(2)));
            // Once infinite is true, the same call shows the end canvas and hides the revive
            // canvas instead.
            EngineHost.SetField(level, "infinite", true);
            ui.GameToReviveCanvas();
            Assert.Equal((false, true, false), (Active(0), Active(1), Active(2)));
        }

        [Fact]
        public void LevelKeysLoadAndSaveTheNextOrPreviousLevel()
        {
            // Scenes 2 to 6 each build a UIManager and a LevelManager, so every level that is
            // loaded has its own key handling.
            for (int i = 2; i < 7; i++) EngineHost.RegisterScene(i, "Level" + i, () => { Make<UIManager>(); Make<LevelManager>(); });
            SaveSystem.Level = 3;
            LevelLoader.LoadLevel(3);
            EngineHost.Step();
            // Starting at level 3, space goes 3→4→5 and left shift goes back to 4; after each
            // press, the saved level and the active scene name must agree.
            foreach (var (key, level) in new[] { ("space", 4), ("space", 5), ("left shift", 4) })
            {
                EngineHost.PressKey(key);
                EngineHost.Run(2);
                Assert.Equal((level, "Level" + level), (SaveSystem.Level, SceneManager.GetActiveScene().name));
            }
        }

        [Fact]
        public void NameTagsDrawDifferentNamesThenKeepTheirTextAndFaceTheCamera()
        {
            // Tagged MainCamera so Camera.main finds it; it sits on +z, in front of the tags at
            // the origin.
            var cam = new GameObject("cam", typeof(Camera)) { tag = "MainCamera" };
            cam.transform.position = new Vector3(0, 0, 10);
            var tags = Enumerable.Range(0, 17).Select(i =>
            {
                var racer = new GameObject("racer", typeof(PlayerMaterialController), typeof(MeshRenderer));
                racer.GetComponent<Renderer>().material.color = Color.red;
                var tag = new GameObject("tag");
                tag.transform.SetParent(racer.transform);
                new GameObject("nick", typeof(TextMeshProUGUI)).transform.SetParent(tag.transform);
                tag.GetComponentInChildren<TextMeshProUGUI>().text = "Racer";
                var handler = tag.AddComponent<PlayerCanvasHandler>();
                // Only the first handler belongs to the player.
                handler.isPlayer = i == 0;
                return handler;
            }).ToList();
            EngineHost.RunFor(0.2f);
            var drawn = tags.Skip(1).Take(15).Select(t => t.Nick).ToList();
            // "Racer" is added to the 15 drawn names before they are made distinct, and 1 is
            // subtracted: the result is 15 only if all 15 names differ from each other and none of
            // them is "Racer".
            Assert.Equal(15, drawn.Append("Racer").Distinct().Count() - 1);
            // The player's tag at index 0 and the last tag at index 16 both keep their original
            // text.
            Assert.Equal(("Racer", "Racer"), (tags[0].Nick, tags[16].Nick));
            // With the camera on +z, the player's tag must end up facing straight along +z.
            Assert.Equal(Vector3.forward, tags[0].transform.forward);
            Assert.Equal(Color.red, tags[1].GetComponentInChildren<TextMeshProUGUI>().color);
        }
    }
}
