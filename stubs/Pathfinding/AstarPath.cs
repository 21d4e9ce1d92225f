// Stand-in for A* Pathfinding Project: paths queued with StartPath are computed on the next frame (straight, as no graph blocks them; random paths go their length in a random or aimed direction) and handed to their callbacks.
using System.Collections.Generic;
using Pathfinding;
using UnityEngine;

public class AstarPath : MonoBehaviour
{
    private static AstarPath _active;
    private readonly List<Path> _queue = new List<Path>();

    public static void FindAstarPath()
    {
        if (_active == null)
        {
            _active = FindObjectOfType<AstarPath>() ?? new GameObject("A*").AddComponent<AstarPath>();
        }
    }

    public static void StartPath(Path path, bool pushToFront = false)
    {
        FindAstarPath();
        _active._queue.Insert(pushToFront ? 0 : _active._queue.Count, path);
    }

    private void Update()
    {
        Path[] paths = _queue.ToArray();
        _queue.Clear();
        foreach (Path path in paths)
        {
            path.Calculate();
            path.callback?.Invoke(path);
        }
    }
}

namespace Pathfinding
{
    public delegate void OnPathDelegate(Path p);

    public class GraphNode
    {
        public Vector3 position;
    }

    public abstract class Path
    {
        public List<Vector3> vectorPath = new List<Vector3>();
        public List<GraphNode> path = new List<GraphNode>();
        public OnPathDelegate callback;

        internal abstract void Calculate();
    }

    public class ABPath : Path
    {
        public Vector3 startPoint;
        public Vector3 endPoint;

        public static ABPath Construct(Vector3 start, Vector3 end, OnPathDelegate callback = null) =>
            new ABPath { startPoint = start, endPoint = end, callback = callback };

        internal override void Calculate()
        {
            // With no graph, points sit about a unit apart: a 2.5-unit path gives 3 steps and 4
            // points, both ends included.
            int steps = Mathf.Max(1, Mathf.CeilToInt(Vector3.Distance(startPoint, endPoint)));
            for (int i = 0; i <= steps; i++)
            {
                Vector3 point = Vector3.Lerp(startPoint, endPoint, (float)i / steps);
                path.Add(new GraphNode { position = point });
                vectorPath.Add(point);
            }
        }
    }

    public class RandomPath : ABPath
    {
        public int searchLength;
        public Vector3 aim;
        public float aimStrength;

        public static RandomPath Construct(Vector3 start, int length, OnPathDelegate callback = null) =>
            new RandomPath { startPoint = start, searchLength = length, callback = callback };

        internal override void Calculate()
        {
            // Any positive aimStrength aims straight at aim; searchLength 5000 ends the path 5
            // units away.
            Vector3 dir = aimStrength > 0f ? aim - startPoint : Quaternion.Euler(0f, Random.Range(0f, 360f), 0f) * Vector3.forward;
            endPoint = startPoint + dir.normalized * (searchLength / 1000f);
            base.Calculate();
        }
    }

    public interface IPathModifier
    {
        void PreProcess(Path path);

        void Apply(Path path);
    }
}
