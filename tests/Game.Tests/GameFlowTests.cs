using System.Linq;
using SupersonicWisdomSDK;
using TMPro;
using UnityEngine;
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
            Assert.Equal(1, playable);
            Assert.Equal("Swipe", tutorial.GetComponent<Animator>().currentState);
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
            EngineHost.RegisterScene(3, "Level3", () => built++);
            System.Action count = () => before++;
            GameManager.OnBeforeNewLevel += count;
            GameManager.LoadNextScene();
            EngineHost.Step();
            GameManager.OnBeforeNewLevel -= count;
            Assert.Equal((1, 1, 3), (before, built, SaveSystem.Level));
        }

        [Fact]
        public void ReviveOpensUnlessTheLevelIsInfinite()
        {
            var canvases = new[] { "gameCanvas", "endCanvas", "reviveCanvas" }.Select(n => (n, (object)new GameObject(n))).ToArray();
            foreach (var c in canvases.Skip(1)) ((GameObject)c.Item2).SetActive(false);
            var ui = Make<UIManager>(null, canvases);
            var level = Make<LevelManager>();
            ui.GameToReviveCanvas();
            bool Active(int i) => ((GameObject)canvases[i].Item2).activeSelf;
            Assert.Equal((false, false, true), (Active(0), Active(1), Active(2)));
            EngineHost.SetField(level, "infinite", true);
            ui.GameToReviveCanvas();
            Assert.Equal((false, true, false), (Active(0), Active(1), Active(2)));
        }

        [Fact]
        public void NameTagsDrawDifferentNamesThenTheGivenOneAndFaceTheCamera()
        {
            var cam = new GameObject("cam", typeof(Camera)) { tag = "MainCamera" };
            cam.transform.position = new Vector3(0, 0, 10);
            var tags = Enumerable.Range(0, 16).Select(i =>
            {
                var racer = new GameObject("racer", typeof(PlayerMaterialController), typeof(MeshRenderer));
                racer.GetComponent<Renderer>().material.color = Color.red;
                var tag = new GameObject("tag");
                tag.transform.SetParent(racer.transform);
                new GameObject("nick", typeof(TextMeshProUGUI)).transform.SetParent(tag.transform);
                return tag.AddComponent<PlayerCanvasHandler>();
            }).ToList();
            tags.ForEach(t => t.SetPlayerName("Racer"));
            EngineHost.RunFor(0.2f);
            var drawn = tags.Select(t => t.Nick).Where(n => n != "Racer").ToList();
            Assert.Equal(drawn.Count, drawn.Distinct().Count());
            Assert.Equal("Racer", tags[15].Nick);
            Assert.Equal(Vector3.forward, tags[0].transform.forward);
            Assert.Equal(Color.red, tags[0].GetComponentInChildren<TextMeshProUGUI>().color);
        }
    }
}
