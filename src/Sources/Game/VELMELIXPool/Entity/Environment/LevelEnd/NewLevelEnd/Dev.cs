using System;
using System.Collections.Generic;
using UnityEngine;

public static class Dev
{
    public static class Stage
    {
        public static StageNode[] GetLevel = { };
        public static int Count => GetLevel.Length;
    }

    public static class Ui
    {
        public static int level;
    }

    public static class IAP
    {
        public static int AdF;
        public static bool RestartLevel;
    }

    public static class LevelEnd
    {
        public static int CollectibleObjectiveReward;
        public static float LeftovertoMoney;
        public static int _3stageArenaChance;
    }

    public static class MainColors
    {
        public static Color[] StandingStageColors = { };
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
        public List<StageNode> stage = new List<StageNode>();
    }
}
