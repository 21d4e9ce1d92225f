/*
 * Chooses arenas by how many stages the current level has. One stage uses the _3StageArenas pair,
 * two stages use the _3StageArenasAB pair, and any other count only creates an empty GameObject.
 * CreateArena places both arenas of the pair, picking at random which one goes first. Their
 * positions come from a fixed level entry.
 */
using UnityEngine;
using Object = UnityEngine.Object;

namespace VELMELIX.Entity.Environment.Spawners
{
    public class ArenaSpawner : MonoBehaviour
    {
        [SerializeField] private GameObject[] _3StageArenas;
        [SerializeField] private GameObject[] _3StageArenasAB;

        private void Awake()
        {
            // The level number wraps with modulo; for example, level 7 with 5 levels reads entry
            // 2.
            switch (Dev.Stage.GetLevel[Dev.Ui.level % Dev.Stage.Count].stage.Count)
            {
                case 1 :CreateArena(Dev.PoolItems._3StageArenas);
                    return;
                case 2 :CreateArena(Dev.PoolItems._3StageArenasAB);
                    return;

                default:
                    new GameObject();
                    return;
            }
        }
        
        
        /// <summary>
        /// Same choice as Awake, but it uses this component's inspector arrays instead of the
        /// Dev.PoolItems ones and is run from the context menu.
        /// </summary>
        [ContextMenu(nameof(Dup))]
        private void Dup()
        {
            switch (Dev.Stage.GetLevel[Dev.Ui.level % Dev.Stage.Count].stage.Count)
            {
                case 1 :CreateArena(_3StageArenas);
                    return;
                case 2 :CreateArena(_3StageArenasAB);
                    return;

                default:
                    new GameObject();
                    return;
            }

        }
        private void CreateArena(GameObject[] arena)
        {
            var a = Dev.Stage.GetLevel[4].stage[3].stage[3].stage[1];
            // The integer Random.Range(0, 99) returns 0 to 98, so a chance of 30 picks slot 0 on
            // 30 of 99 rolls.
            var index = Random.Range(0, 99) < Dev.LevelEnd._3stageArenaChance ? 0 : 1;

            Instantiate(arena[index],
                new Vector3(0, a.x, a.y + a.stage[0].position.x),
                Quaternion.identity);

            // ++index % 2 always picks the other slot: 0 becomes 1, and 1 becomes 2 % 2, which is
            // 0.
            Instantiate(arena[++index % 2],
                new Vector3(0, a.z, a.y + a.stage[1].position.y),
                Quaternion.identity);
        }
    }
}
