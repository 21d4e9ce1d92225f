/*
 * Builds a playable test level entirely from code: a manager object, the UI canvases, a grid
 * collectible area, a block spawner, a bridge, a finish trigger, one player and two AI racers,
 * each with a floating name tag. Every object is made by Go, which keeps it inactive while
 * components are added. Callers that pass active false then set private fields with Set or Wire
 * before activating it, so Awake and OnEnable already see those values. Build must run before the
 * static handles are read; Program reads Player, Racers, Bridge, StartScreen and EndScreen after
 * the scene loads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GameCore;
using SupersonicWisdomSDK;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using VELMELIX;
using VELMELIX.Actions.Movement;
using VELMELIX.Controllers.Playables;
using VELMELIX.Controllers.UI;
using VELMELIX.Core;
using VELMELIX.DataHolders;
using VELMELIX.Data.ThirdParty.GameAnalytics;
using VELMELIX.DataHolders.Spawners;
using VELMELIX.Entity;
using VELMELIX.Entity.Collectibles;
using VELMELIX.Entity.Collectibles.Collectors;
using VELMELIX.Entity.Collectibles.Placers;
using VELMELIX.Entity.Environment;
using VELMELIX.Entity.Environment.LevelEnd;
using VELMELIX.Entity.Gravitational;
using VELMELIX.Entity.Passables;
using VELMELIX.Managers;
using VELMELIX.UI;
using VELMELIX.UI.Stage.Visuals.UIAnim;
using VELMELIX.Utility;

namespace Example
{
    internal static class LevelScene
    {
        /// <summary>
        /// The player's body object, not its rig; Steer and the name-tag loop compare against it.
        /// </summary>
        public static GameObject Player;
        /// <summary>
        /// Racer bodies in the order player, Blue, Green.
        /// </summary>
        public static GameObject[] Racers;
        /// <summary>
        /// Set by BuildUI on the end canvas, which BuildUI leaves inactive.
        /// </summary>
        public static UIEnd EndScreen;
        public static UIStart StartScreen;
        /// <summary>
        /// Set by Build; Steer reads its position and its Availability for the player's color.
        /// </summary>
        public static PassableBridge Bridge;

        /// <summary>
        /// Creates a named object at a world position under parent. With active false, the caller
        /// must activate it after finishing setup.
        /// </summary>
        private static GameObject Go(string name, Vector3 pos, Transform parent = null, bool active = true, params Type[] components)
        {
            var go = new GameObject(name);
            // A new GameObject starts active, so without this each AddComponent would run Awake at
            // once, before the caller could set fields.
            go.SetActive(false);
            go.transform.SetParent(parent);
            // Set after parenting, so pos stays a world position even under a rotated parent, as
            // the bridge's children are.
            go.transform.position = pos;
            foreach (var type in components) go.AddComponent(type);
            // If parent is inactive, this only marks the object self-active; it wakes when the
            // parent does.
            if (active) go.SetActive(true);
            return go;
        }

        /// <summary>
        /// Writes private fields by name through EngineHost.SetField, in the given order. It
        /// returns target so calls can chain, e.g. Set(x, ("a", 1)).gameObject.SetActive(true).
        /// </summary>
        private static T Set<T>(T target, params (string field, object value)[] fields)
        {
            foreach (var (field, value) in fields) EngineHost.SetField(target, field, value);
            return target;
        }

        /// <summary>
        /// Fills empty UI references on c with new children of under, so a component finds every
        /// GameObject, CanvasGroup, TMPro or UnityEngine.UI object it expects.
        /// </summary>
        private static void Wire(Component c, Transform under)
        {
            // Instance and NonPublic give the private fields declared on the runtime type plus
            // inherited non-private ones; private fields of base classes are not returned.
            foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
            {
                var t = f.FieldType;
                // Skips fields that are not serialized, are already set, or have a type outside
                // the handled set; an int field such as MidCounterController.from is left alone.
                if (f.GetCustomAttribute<SerializeField>() == null || f.GetValue(c) != null ||
                    !(t == typeof(GameObject) || t == typeof(CanvasGroup) || t.Namespace is "TMPro" or "UnityEngine.UI")) continue;
                // The child is named after the field, e.g. counterText.
                var go = Go(f.Name, Vector3.zero, under);
                // A GameObject field gets the child itself. An abstract type such as TMP_Text
                // can't be added, so a TextMeshProUGUI is added in its place.
                EngineHost.SetField(c, f.Name, t == typeof(GameObject) ? go : go.AddComponent(t.IsAbstract ? typeof(TextMeshProUGUI) : t));
            }
        }

        /// <summary>
        /// Order matters: the managers come first, then the UI, the level pieces and the racers,
        /// and later steps read ColorHolder.PlayerMaterials.
        /// </summary>
        public static void Build()
        {
            Go("SupersonicWisdom", Vector3.zero, null, true, typeof(SupersonicWisdom));
            Go("Managers", Vector3.zero, null, true, typeof(ColorHolder), typeof(PoolEntity), typeof(GameManager), typeof(LevelManager),
                typeof(MainMenu), typeof(CoinManager), typeof(WinLoseController), typeof(GameAnalyticsManager));
            // Read only after the Managers object, which carries ColorHolder, has been activated.
            // Index 0 is the player's material, 1 and 2 the AI racers', 3 the finish cube's.
            var red = ColorHolder.PlayerMaterials[0];
            BuildUI();

            var level = Go("Level", Vector3.zero, null, true, typeof(LevelMotionEngine)).GetComponent<LevelMotionEngine>();
            level.characterHolder = Go("Characters", Vector3.zero, level.transform).transform;
            var chain = level.characterHolder;
            // Walks the child path 0/0/0/1/1 under the character holder, adding Stage objects
            // until each index exists. Trace: each 0 step adds one child; each 1 step adds two,
            // because one child leaves childCount at 1, still not above 1.
            foreach (var i in new[] { 0, 0, 0, 1, 1 })
            {
                while (chain.childCount <= i) Go("Stage", Vector3.zero, chain);
                chain = chain.GetChild(i);
            }
            // renderers is set to an empty array while the object is inactive, before
            // EndStageHolder wakes.
            Set(Go("EndStages", Vector3.zero, chain, false, typeof(EndStageHolder)).GetComponent<EndStageHolder>(), ("renderers", new Renderer[0])).gameObject.SetActive(true);
            // The MainCamera tag is what Camera.main, and so StageAssigner.CameraHolder, looks
            // for.
            Go("Main Camera", new Vector3(0f, 12f, -8f), null, true, typeof(Camera), typeof(CameraZoom), typeof(CameraFollow)).tag = "MainCamera";

            // Centered at z 5; the 8 by 8 collider spans x -4 to 4 and z 1 to 9.
            var area = Go("Stage 0 area", new Vector3(0f, 0.5f, 5f), level.transform, false, typeof(BoxCollider), typeof(BoundHolder));
            area.GetComponent<BoxCollider>().size = new Vector3(8f, 1f, 8f);
            // A 3 by 3 grid of positions with 6 collectibles for each player; activation waits
            // until both fields are set.
            Set(area.AddComponent<GridCollectibleSpawnArea>(), ("spawnPositionBounds", new GridSpawnPositionBounds { countOnX = 3, countOnZ = 3 }),
                ("collectibleCountForEachPlayer", 6)).gameObject.SetActive(true);
            // Block is the template the spawner clones; its tag, trigger collider and Collectible
            // count of 2 are set once here.
            var block = EngineHost.Prefab("Block");
            block.tag = TagUtility.CollectibleTag;
            block.AddComponent<BoxCollider>().isTrigger = true;
            block.AddComponent<MeshRenderer>();
            Set(block.AddComponent<Collectible>(), ("collectibleCount", 2));
            block.AddComponent<AICollectibleMover>();
            block.AddComponent<VELMELIX.Entity.AITargets.CollectibleAITarget>();
            // Kept inactive until prefab is assigned, so MainCollectibleSpawner never wakes with a
            // null prefab.
            var spawner = Go("Spawner", Vector3.zero, level.transform, false);
            var holders = Go("Holders", Vector3.zero, spawner.transform).transform;
            // Two holders at z 2 and z 6 (2 + 4 * i).
            for (var i = 0; i < 2; i++) Go("Holder", new Vector3(0f, 0.5f, 2f + 4f * i), holders, true, typeof(CollectiblePositionHolder));
            spawner.AddComponent<MainCollectibleSpawner>().prefab = block;
            spawner.SetActive(true);

            // Layout along z: racers start at 0, collect around 5, climb the stairs at 11 and 12,
            // cross the bridge at 14 and finish at the trigger at 18.
            Bridge = BuildBridge(new Vector3(0f, 0.5f, 14f), level.transform);
            var end = Go("Level end", new Vector3(0f, 0.5f, 18f), level.transform, false, typeof(BoxCollider));
            end.GetComponent<BoxCollider>().isTrigger = true;
            end.GetComponent<BoxCollider>().size = new Vector3(12f, 2f, 1f);
            // atlasHolderSO is set before activation, using the material index that no racer uses.
            Set(end.AddComponent<EndCube>(), ("atlasHolderSO", ColorHolder.PlayerMaterials[3]));
            end.SetActive(true);

            Player = BuildPlayer(level.transform, red);
            // Blue starts at x -3 with material 1, Green at x 3 with material 2; the player starts
            // at x 0.
            Racers = new[] { Player, BuildAI(level.transform, "Blue", 1, -3f), BuildAI(level.transform, "Green", 2, 3f) };
            foreach (var racer in Racers)
            {
                // The tag sits 2 units above the racer and stays inactive until isPlayer is set.
                var tag = Go("Name tag", racer.transform.position + Vector3.up * 2f, racer.transform, false);
                Go("Nick", tag.transform.position, tag.transform, true, typeof(TextMeshProUGUI));
                tag.AddComponent<PlayerCanvasHandler>().isPlayer = racer == Player;
                tag.SetActive(true);
            }
        }

        /// <summary>
        /// Builds an AI racer under an inactive rig and returns its body. colour indexes
        /// ColorHolder.PlayerMaterials and x is the start lane.
        /// </summary>
        private static GameObject BuildAI(Transform level, string name, int colour, float x)
        {
            var rig = Go(name + " rig", new Vector3(x, 0.5f, 0f), level, false, typeof(Rigidbody), typeof(AILevelEndBehaviour));
            var body = Go(name, rig.transform.position, rig.transform, false, typeof(CharacterController));
            EngineHost.SetField(body.AddComponent<VELMELIX.Entity.Environment.ColorSelector>(), "atlas", ColorHolder.PlayerMaterials[colour]);
            // Six bonus items, each with sost set to colour; the rig is still inactive, so they
            // wake together with it.
            var bonuses = Enumerable.Range(0, 6).Select(_ => Set(Go("Bonus", Vector3.zero, rig.transform, true, typeof(BonusItem)).GetComponent<BonusItem>(), ("sost", colour))).ToList();
            EngineHost.SetField(body.AddComponent<AICharacterCollectibleHandler>(), "bonuses", bonuses);
            // Added while body is inactive, so AIBehaviourHandler, added below, finds the
            // collectible handler and path requester once all of them wake.
            foreach (var type in new[] { typeof(PlayerCollectibleHolder), typeof(WhileLerpCollectiblesLastChildEnd), typeof(AIPassableHandler),
                         typeof(CharacterControllerMovementBase), typeof(VELMELIX.PathFinding.AStarPathCreator), typeof(AStarPathRequester), typeof(ActionSchduler), typeof(ActionController) })
                body.AddComponent(type);
            // The passable handler targets the rig, not the body it sits on.
            EngineHost.SetField(body.GetComponent<AIPassableHandler>(), "targetTransform", rig.transform);
            // AI racers move at 3, slower than the player's 4.
            body.GetComponent<CharacterControllerMovementBase>().Speed = 3f;
            // With stackSize 4, AIBehaviourHandler switches from collecting to placing once 4
            // blocks are held, and back when none remain.
            Set(body.AddComponent<AIBehaviourHandler>(), ("stackSize", 4));
            // body becomes self-active first, but nothing wakes until the rig is activated on the
            // next line.
            body.SetActive(true);
            rig.SetActive(true);
            return body;
        }

        /// <summary>
        /// Builds the UIManager canvases, the start screen, the mid counter and the end screen with
        /// its three standing rows, and sets StartScreen and EndScreen.
        /// </summary>
        private static void BuildUI()
        {
            var root = Go("UI", Vector3.zero, null, false, typeof(UIManager));
            var ui = root.GetComponent<UIManager>();
            Wire(ui, root.transform);
            // Every GameObject field of UIManager, just filled by Wire, is turned off except
            // startCanvas, so only the start canvas shows when the root wakes.
            foreach (var f in typeof(UIManager).GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(f => f.FieldType == typeof(GameObject)))
                ((GameObject)f.GetValue(ui)).SetActive(f.Name == "startCanvas");
            root.SetActive(true);
            // Read back by reflection because the field is private.
            var start = (GameObject)typeof(UIManager).GetField("startCanvas", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ui);
            var screen = Go("Start screen", Vector3.zero, start.transform, false, typeof(UISlide), typeof(UIStart));
            StartScreen = screen.GetComponent<UIStart>();
            Wire(StartScreen, screen.transform);
            // Sets levelText to a text object that also carries a UISlide.
            EngineHost.SetField(StartScreen, "levelText", Go("Level text", Vector3.zero, screen.transform, true, typeof(UISlide), typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>());
            screen.SetActive(true);
            var counter = Go("Mid counter", Vector3.zero, root.transform, false, typeof(MidCounterController));
            Wire(counter.GetComponent<MidCounterController>(), counter.transform);
            counter.SetActive(true);
            // Gives the ConfirmationPanel template its component.
            EngineHost.Prefab("ConfirmationPanel").AddComponent<ConfirmationPanel>();

            // endCanvas was turned off above, so UIEnd added here doesn't wake until the end
            // canvas is shown.
            var endCanvas = (GameObject)typeof(UIManager).GetField("endCanvas", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ui);
            EndScreen = endCanvas.AddComponent<UIEnd>();
            Wire(EndScreen, endCanvas.transform);
            // One standing row for each of the three racers.
            var rows = Enumerable.Range(0, 3).Select(i =>
            {
                var row = Go("Row " + i, Vector3.zero, endCanvas.transform, true, typeof(StandingObject)).GetComponent<StandingObject>();
                Wire(row, row.transform);
                return row;
            }).ToArray();
            EngineHost.SetField(EndScreen, "objects", rows);
        }

        /// <summary>
        /// Builds the bridge trigger with two stair placers in front of it and returns its
        /// PassableBridge; pos is the bridge center.
        /// </summary>
        private static PassableBridge BuildBridge(Vector3 pos, Transform parent)
        {
            var go = Go("Bridge", pos, parent, false, typeof(BoxCollider), typeof(ColorSetter), typeof(PassableTrigger));
            // Turned 180 degrees about y. Children still get world positions from Go, so the
            // offsets below run along world z.
            go.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
            go.GetComponent<BoxCollider>().isTrigger = true;
            go.GetComponent<BoxCollider>().size = new Vector3(10f, 2f, 1f);
            var bridge = go.AddComponent<PassableBridge>();
            // The next area is 6 units past the bridge, z 20 for a bridge at 14.
            Go("Next area", pos + Vector3.forward * 6f, go.transform, true, typeof(CollectiblePositionHolder));
            // inRef sits 4 units before the bridge, at z 10; lights gets an empty array.
            Set(bridge, ("mainCollider", Go("Mesh", pos, go.transform, true, typeof(BoxCollider)).GetComponent<BoxCollider>()), ("passRefference", go.transform),
                ("inRef", Go("In", pos + Vector3.back * 4f, go.transform).transform), ("lights", new UnityEngine.VFX.VisualEffect[0]));
            for (var i = 0; i < 2; i++)
            {
                // Stair 0 sits at pos.z - 3 and stair 1 at pos.z - 2, so z 11 and 12 for a bridge
                // at 14.
                var stair = Go("Stair " + i, pos + Vector3.back * (3f - i), go.transform, false, typeof(BoxCollider));
                stair.tag = TagUtility.PlacerTag;
                stair.GetComponent<BoxCollider>().isTrigger = true;
                stair.GetComponent<BoxCollider>().size = new Vector3(10f, 1f, 1f);
                // The blocker is a non-trigger child collider at the stair's position.
                Set(stair.AddComponent<EndStairPlacer>(), ("blocker", Go("Blocker", stair.transform.position, stair.transform, true, typeof(BoxCollider)).GetComponent<BoxCollider>()),
                    ("renderer", stair.AddComponent<MeshRenderer>()));
                stair.SetActive(true);
            }
            go.AddComponent<VELMELIX.Entity.AITargets.PassableAITarget>();
            go.SetActive(true);
            return bridge;
        }

        /// <summary>
        /// Builds the player's rig and body, plus the spawn point, level settings, crowd and
        /// currency objects that PlayerLevelEndBehaviour is given, and returns the body.
        /// </summary>
        private static GameObject BuildPlayer(Transform level, AtlasHolderSO atlas)
        {
            var rig = Go("Player rig", new Vector3(0f, 0.5f, 0f), level, false, typeof(Rigidbody));
            // active is true, but the rig is still inactive, so the body wakes when the rig does.
            var body = Go("You", rig.transform.position, rig.transform, true, typeof(CharacterController), typeof(PlayerController), typeof(GravityHolder));
            EngineHost.SetField(body.AddComponent<VELMELIX.Entity.Environment.ColorSelector>(), "atlas", atlas);
            foreach (var type in new[] { typeof(PlayerCharacterCollectibleHandler), typeof(PlayerCollectibleHolder), typeof(WhileLerpCollectiblesLastChildEnd),
                         typeof(CharacterControllerMovementBase), typeof(PlayerMovementController), typeof(PlayerPassableHandler), typeof(ActionSchduler), typeof(ActionController) })
                body.AddComponent(type);
            body.GetComponent<CharacterControllerMovementBase>().Speed = 4f;
            // The spawn point lies at z 26, past the finish trigger at 18.
            var spawn = Go("Spawn point", new Vector3(0f, 0.5f, 26f), level, true, typeof(SpawnPoint));
            var settings = Go("Level settings", Vector3.zero, level, true, typeof(LevelSettings)).GetComponent<LevelSettings>();
            settings.objective = 5;
            // All references are set before the rig activates; the confetti particle system stays
            // inactive.
            Set(rig.AddComponent<PlayerLevelEndBehaviour>(), ("player", body.transform), ("playerT", rig.transform),
                ("animator", Go("End model", Vector3.zero, rig.transform, true, typeof(Animator)).GetComponent<Animator>()),
                ("_spawnPoint", spawn.GetComponent<SpawnPoint>()), ("level", settings),
                ("crowdManager", Go("Crowd", Vector3.zero, level, true, typeof(CrowdManager)).GetComponent<CrowdManager>()),
                ("currencyProcessor", Go("Currency", Vector3.zero, level, true, typeof(CurrencyProcessor)).GetComponent<CurrencyProcessor>()),
                ("ps", Go("Confetti", Vector3.zero, rig.transform, false, typeof(ParticleSystem)).GetComponent<ParticleSystem>()));
            rig.SetActive(true);
            return body;
        }
    }
}
