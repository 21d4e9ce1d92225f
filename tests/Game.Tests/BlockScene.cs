using System;
using System.Reflection;
using UnityEngine;
using VELMELIX;
using VELMELIX.Actions.Movement;
using VELMELIX.Entity;
using VELMELIX.Entity.Collectibles;
using VELMELIX.Entity.Collectibles.Collectors;
using VELMELIX.Entity.Collectibles.Placers;
using VELMELIX.Entity.Passables;
using VELMELIX.Utility;

namespace Game.Tests
{
    internal static class BlockScene
    {
        public static AtlasHolderSO Atlas(Color c, float x = 0f, float z = 0f)
        {
            var a = ScriptableObject.CreateInstance<AtlasHolderSO>();
            EngineHost.SetField(a, "color", c);
            EngineHost.SetField(a, "boundLeftAndRight", new Vector2(x, x));
            EngineHost.SetField(a, "boundUpAndDown", new Vector2(z, z));
            return a;
        }

        public static GameObject Go(string name, Vector3 pos, Transform parent = null, string tag = "Untagged")
        {
            var go = new GameObject(name) { tag = tag };
            go.transform.SetParent(parent);
            go.transform.position = pos;
            return go;
        }

        public static GameObject Character(AtlasHolderSO atlas, Vector3 pos, bool ai = false)
        {
            var go = Go(ai ? "ai" : "player", pos);
            go.SetActive(false);
            go.AddComponent<CharacterController>();
            EngineHost.SetField(go.AddComponent<VELMELIX.Entity.Environment.ColorSelector>(), "atlas", atlas);
            if (ai) go.AddComponent<AICharacterCollectibleHandler>();
            else go.AddComponent<PlayerCharacterCollectibleHandler>();
            go.AddComponent<PlayerCollectibleHolder>();
            go.AddComponent<WhileLerpCollectiblesLastChildEnd>();
            go.AddComponent<CharacterControllerMovementBase>().Speed = 5f;
            if (ai) go.AddComponent<AIPassableHandler>();
            else
            {
                go.AddComponent<PlayerMovementController>();
                go.AddComponent<PlayerPassableHandler>();
            }
            go.SetActive(true);
            return go;
        }

        public static Collectible Block(AtlasHolderSO atlas, Vector3 pos)
        {
            var go = Go("block", pos, null, TagUtility.CollectibleTag);
            go.AddComponent<BoxCollider>().isTrigger = true;
            go.AddComponent<MeshRenderer>();
            var block = go.AddComponent<Collectible>();
            block.ChangeMaterial(atlas[1]);
            return block;
        }

        public static T Placer<T>(Vector3 pos, Transform parent) where T : CollectiblePlacer
        {
            var go = Go("stair", pos, parent, TagUtility.PlacerTag);
            go.SetActive(false);
            go.AddComponent<BoxCollider>().isTrigger = true;
            var placer = go.AddComponent<T>();
            EngineHost.SetField(placer, "blocker", Go("blocker", pos, go.transform).AddComponent<BoxCollider>());
            EngineHost.SetField(placer, "renderer", go.AddComponent<MeshRenderer>());
            go.SetActive(true);
            return placer;
        }

        public static PassableBridge Bridge(Vector3 pos, Transform parent = null, int stairs = 2)
        {
            var go = Go("bridge", pos, parent);
            go.SetActive(false);
            go.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
            go.AddComponent<BoxCollider>().isTrigger = true;
            go.AddComponent<ColorSetter>();
            go.AddComponent<PassableTrigger>();
            var bridge = go.AddComponent<PassableBridge>();
            Go("area", pos + Vector3.forward * 3f, go.transform).AddComponent<CollectiblePositionHolder>();
            EngineHost.SetField(bridge, "mainCollider", Go("mesh", pos, go.transform).AddComponent<BoxCollider>());
            EngineHost.SetField(bridge, "passRefference", Go("pass", pos, go.transform).transform);
            EngineHost.SetField(bridge, "inRef", Go("in", pos - Vector3.forward * 4f, go.transform).transform);
            EngineHost.SetField(bridge, "lights", new UnityEngine.VFX.VisualEffect[0]);
            for (var i = 0; i < stairs; i++) Placer<EndStairPlacer>(pos - Vector3.forward * (3f - i), go.transform);
            go.SetActive(true);
            return bridge;
        }

        public static void Raise(Type type, string name, params object[] args) =>
            ((Delegate)type.GetField(name, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null))?.DynamicInvoke(args);
    }
}
