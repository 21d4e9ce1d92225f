/*
 * Tests small effect, pooling and environment components on hand-built objects. It covers the
 * effect controller's lookup by name and its trail fading, the object pool's spawn-and-return
 * cycle, the animated water mesh, selecting the saved theme, and switching outlines off for the
 * shop and chest canvases.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using VELMELIX.Controllers.Playables;
using VELMELIX.Core;
using VELMELIX.Entity.Effects;
using VELMELIX.Entity.Environment;
using VELMELIX.UI;
using Xunit;

namespace Game.Tests
{
    public class EffectPoolAndEnvironmentTests : EngineTest
    {
        [Fact]
        public void TheEffectControllerFindsATrailByNameThatFadesOutAndIn()
        {
            var character = new GameObject("character");
            var effects = new GameObject("Effects");
            effects.transform.SetParent(character.transform);
            var trail = new GameObject("trail", typeof(TrailRenderer));
            trail.transform.SetParent(effects.transform);
            var trails = trail.AddComponent<CollectibleCollectTrails>();
            var renderer = trail.GetComponent<TrailRenderer>();
            // The trail sits under a child named Effects, and the controller returns its component
            // when indexed by the object name "trail".
            var controller = character.AddComponent<EffectController>();
            Assert.Same(trails, controller["trail"]);

            // Stop fades the trail out over about a second: still enabled at 0.5 seconds, then
            // disabled with alpha 0 by 1.1 seconds. Play re-enables it at once, and alpha is back
            // to 1 within 0.6 seconds.
            controller["trail"].Stop();
            EngineHost.RunFor(0.5f);
            Assert.True(renderer.enabled);
            EngineHost.RunFor(0.6f);
            Assert.False(renderer.enabled);
            Assert.Equal(0f, renderer.material.color.a, 3);

            controller["trail"].Play();
            Assert.True(renderer.enabled);
            EngineHost.RunFor(0.6f);
            Assert.Equal(1f, renderer.material.color.a, 3);
        }

        [Fact]
        public void ThePoolHandsOutReadyObjectsAndTakesThemBack()
        {
            var parent = new GameObject("blocks").transform;
            // A pool of size 2 built from one block prefab. After the first step both copies exist
            // under the parent, inactive.
            var pool = new ObjectPooler.Pool { type = ReusableType.Collectible, size = 2, parent = parent, prefabs = new[] { EngineHost.Prefab("block") } };
            var pooler = Make<ObjectPooler>("pooler", ("pools", new List<ObjectPooler.Pool> { pool }));
            EngineHost.Step();
            Assert.Equal(2, parent.childCount);
            Assert.False(parent.GetChild(0).gameObject.activeSelf);

            // Two spawns give two distinct objects, both active.
            var first = pooler.SpawnFromPool(ReusableType.Collectible);
            var second = pooler.SpawnFromPool(ReusableType.Collectible);
            Assert.True(first.activeSelf);
            Assert.NotSame(first, second);

            // Returning an object deactivates it, puts it back under the pool parent and makes it
            // the next object spawned.
            second.transform.SetParent(null);
            pooler.AddToPool(ReusableType.Collectible, second);
            Assert.False(second.activeSelf);
            Assert.Same(parent, second.transform.parent);
            Assert.Same(second, pooler.SpawnFromPool(ReusableType.Collectible));
        }

        [Fact]
        public void TheWaterWavesWithinItsHeight()
        {
            var go = new GameObject("water", typeof(MeshFilter));
            go.SetActive(false);
            var water = go.AddComponent<Water>();
            (water.Size, water.octaves, water.height, water.speed, water.frequency) = (4, 3, 2f, 1f, 0.3f);
            // Size 4 gives 25 vertices, a 5 by 5 grid. With height 2, every vertex y must stay
            // between 0 and 2 while changing over 30 frames.
            go.SetActive(true);
            EngineHost.Step();
            var mesh = go.GetComponent<MeshFilter>().mesh;
            var before = mesh.vertices.Select(v => v.y).ToArray();

            EngineHost.Run(30);

            var after = mesh.vertices.Select(v => v.y).ToArray();
            Assert.Equal(25, after.Length);
            Assert.NotEqual(before, after);
            Assert.All(after, y => Assert.InRange(y, 0f, 2f));
        }

        [Fact]
        public void TheThemeHandlerShowsOnlyTheSavedTheme()
        {
            // With saved theme index 1, only the second of the three child themes stays active.
            PlayerPrefs.SetInt("CurrentTheme", 1);
            var themes = new GameObject("themes");
            themes.SetActive(false);
            for (var i = 0; i < 3; i++) new GameObject("theme" + i).transform.SetParent(themes.transform);
            themes.AddComponent<ThemeHandler>();
            themes.SetActive(true);
            // Skip(1) drops the root, because its own Transform comes first in
            // GetComponentsInChildren.
            Assert.Equal(new[] { false, true, false }, themes.GetComponentsInChildren<Transform>(true).Skip(1).Select(t => t.gameObject.activeSelf));
        }

        [Fact]
        public void OutlinesAreOffWhileTheShopOrTheChestCanvasIsOpen()
        {
            var character = new GameObject("character", typeof(EPOOutline.Outlinable));
            var outline = character.GetComponent<EPOOutline.Outlinable>();
            character.AddComponent<OutlineSetter>();
            // The outline is off while either canvas is active and comes back on when that canvas
            // is deactivated.
            var shop = Make<ShopCanvas>();
            Assert.False(outline.enabled);
            shop.gameObject.SetActive(false);
            Assert.True(outline.enabled);
            var chest = Make<ChestCanvas>();
            Assert.False(outline.enabled);
            chest.gameObject.SetActive(false);
            Assert.True(outline.enabled);
        }
    }
}
