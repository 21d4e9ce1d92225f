/*
 * Static tuning and test data grouped into nested classes: a hand-built stage tree, UI and IAP
 * flags, level-end reward settings, a color table and empty pool arrays. Every field is a mutable
 * static shared for the whole run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Dev
{
    public static class Stage
    {
        /// <summary>
        /// Five root nodes. The fifth nests N(4), then N(4), then N(2), whose last child has x=10,
        /// y=100, z=10 and two positioned children.
        /// </summary>
        public static StageNode[] GetLevel =
        {
            N(1), N(2), N(1), N(2),
            N(4, N(4, N(2, new StageNode
            {
                x = 10f, y = 100f, z = 10f,
                stage = { new StageNode { position = new Vector3(20f, 0f, 0f) }, new StageNode { position = new Vector3(0f, 40f, 0f) } }
            })))
        };
        public static int Count => GetLevel.Length;

        /// <summary>
        /// Builds a node with count-1 empty children, followed by last or by another empty node.
        /// N(2) gives two empty children, and N(4, x) gives three empty children followed by x. A
        /// count of 1 or less still yields one child.
        /// </summary>
        private static StageNode N(int count, StageNode last = null)
        {
            var node = new StageNode();
            for (int i = 1; i < count; i++) node.stage.Add(new StageNode());
            node.stage.Add(last ?? new StageNode());
            return node;
        }
    }

    public static class Ui
    {
        public static int level;
    }

    public static class IAP
    {
        public static int AdF = 1;
        public static bool RestartLevel;
    }

    public static class LevelEnd
    {
        public static int CollectibleObjectiveReward = 10;
        public static float LeftovertoMoney = 2f;
        public static int _3stageArenaChance = 50;
    }

    public static class MainColors
    {
        public static Color[] StandingStageColors = { new Color(1f, 0.84f, 0f), new Color(0.75f, 0.75f, 0.75f), new Color(0.8f, 0.5f, 0.2f) };
    }

    public static class PoolItems
    {
        public static GameObject[] _3StageArenas = { };
        public static GameObject[] _3StageArenasAB = { };
        public static GameObject fireworkGroup;
    }

    [Serializable]
    public class StageNode
    {
        public Vector3 position;
        public float x;
        public float y;
        public float z;
        /// <summary>
        /// Each node starts with its own empty list, and the stage = { ... } initializers in
        /// GetLevel add to that list.
        /// </summary>
        public List<StageNode> stage = new List<StageNode>();
    }
}
