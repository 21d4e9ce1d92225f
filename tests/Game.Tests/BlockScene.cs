/*
 * Builds small block-stacking scenes for the tests out of plain game objects. Private serialized
 * fields are filled by name through EngineHost.SetField. Atlas makes a colour asset; Character,
 * Block, Placer and Bridge build scene objects that use it. Raise invokes a private static event
 * delegate through reflection. Objects whose fields must be set first are created inactive and
 * switched on only after their components and fields are in place.
 */
using System;
using System.Linq;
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
        /// <summary>
        /// Both components of each bound vector get the same value, so the atlas bounds collapse to
        /// the single point (x, z).
        /// </summary>
        public static AtlasHolderSO Atlas(Color c, float x = 0f, float z = 0f)
        {
            var a = ScriptableObject.CreateInstance<AtlasHolderSO>();
            EngineHost.SetField(a, "color", c);
            EngineHost.SetField(a, "boundLeftAndRight", new Vector2(x, x));
            EngineHost.SetField(a, "boundUpAndDown", new Vector2(z, z));
            return a;
        }

        /// <summary>
        /// The tag defaults to "Untagged", and a null parent leaves the object at the scene root.
        /// </summary>
        public static GameObject Go(string name, Vector3 pos, Transform parent = null, string tag = "Untagged", bool active = true)
        {
            var go = new GameObject(name) { tag = tag };
            go.SetActive(active);
            go.transform.SetParent(parent);
            go.transform.position = pos;
            return go;
        }

        public static GameObject Character(AtlasHolderSO atlas, Vector3 pos, bool ai = false)
        {
            // Created inactive so that the colour selector gets its atlas and every component is
            // added before any of them is enabled.
            var go = Go("character", pos, null, "Untagged", false);
            EngineHost.SetField(go.AddComponent<VELMELIX.Entity.Environment.ColorSelector>(), "atlas", atlas);
            // AI characters get the AI collectible and passable handlers. The player gets the
            // player handlers plus the player movement controller. Both get the character
            // controller, the collectible holder and the stack-end component.
            foreach (var type in (ai ? new[] { typeof(AICharacterCollectibleHandler), typeof(AIPassableHandler) }
                         : new[] { typeof(PlayerCharacterCollectibleHandler), typeof(PlayerMovementController), typeof(PlayerPassableHandler) })
                     .Concat(new[] { typeof(CharacterController), typeof(PlayerCollectibleHolder), typeof(WhileLerpCollectiblesLastChildEnd) }))
                go.AddComponent(type);
            go.AddComponent<CharacterControllerMovementBase>().Speed = 5f;
            go.SetActive(true);
            return go;
        }

        public static Collectible Block(AtlasHolderSO atlas, Transform parent = null)
        {
            var go = Go("block", Vector3.zero, parent, TagUtility.CollectibleTag);
            go.AddComponent<BoxCollider>().isTrigger = true;
            go.AddComponent<MeshRenderer>().material = atlas[1];
            return go.AddComponent<Collectible>();
        }

        public static T Placer<T>(Vector3 pos, Transform parent = null) where T : CollectiblePlacer
        {
            // Stays inactive until the blocker collider and the renderer are assigned. The blocker
            // is a child object at the same position.
            var go = Go("stair", pos, parent, TagUtility.PlacerTag, false);
            go.AddComponent<BoxCollider>().isTrigger = true;
            var placer = go.AddComponent<T>();
            EngineHost.SetField(placer, "blocker", Go("blocker", pos, go.transform).AddComponent<BoxCollider>());
            EngineHost.SetField(placer, "renderer", go.AddComponent<MeshRenderer>());
            go.SetActive(true);
            return placer;
        }

        public static PassableBridge Bridge(Vector3 pos, Transform parent = null, int stairs = 2)
        {
            var go = Go("bridge", pos, parent, "Untagged", false);
            // Rotating 180 degrees about Y makes the bridge's local forward point along world -Z.
            go.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
            go.AddComponent<BoxCollider>().isTrigger = true;
            go.AddComponent<ColorSetter>();
            go.AddComponent<PassableTrigger>();
            var bridge = go.AddComponent<PassableBridge>();
            Go("area", pos, go.transform).AddComponent<CollectiblePositionHolder>();
            // Each tuple pairs a private field name with its value, and all are set in one loop.
            // The lights field gets an empty effect array.
            foreach (var (field, value) in new (string, object)[]
                     {
                         ("mainCollider", Go("mesh", pos, go.transform).AddComponent<BoxCollider>()), ("passRefference", go.transform),
                         ("inRef", Go("in", pos + Vector3.back * 4f, go.transform).transform), ("lights", new UnityEngine.VFX.VisualEffect[0])
                     })
                EngineHost.SetField(bridge, field, value);
            // Stairs start 3 units behind the bridge and step one unit closer each time. For a
            // bridge at z = 5 with two stairs, they sit at z = 2 and z = 3, and the "in" reference
            // sits at z = 1.
            for (var i = 0; i < stairs; i++) Placer<EndStairPlacer>(pos + Vector3.back * (3f - i), go.transform);
            go.SetActive(true);
            return bridge;
        }

        /// <summary>
        /// Reads a non-public static field that holds a delegate and invokes it with the given
        /// arguments. The null-conditional call does nothing when no handler is subscribed.
        /// </summary>
        public static void Raise(Type type, string name, params object[] args) =>
            ((Delegate)type.GetField(name, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null))?.DynamicInvoke(args);
    }
}
