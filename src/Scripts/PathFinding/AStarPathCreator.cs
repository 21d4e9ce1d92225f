/*
 * Requests paths from the A* Pathfinding Project's global AstarPath and runs this object's
 * IPathModifier components on each finished path. Both creation methods pass OnPathDone as the
 * path's construction callback and then append the caller's delegate. Because a multicast delegate
 * runs in order, the modifiers change the path before the caller sees it. The last completed
 * vector path is kept for drawing gizmos.
 */
using System;
using Pathfinding;
using VELMELIX.Utility;
using System.Collections.Generic;
using UnityEngine;

namespace VELMELIX.PathFinding
{
    public class AStarPathCreator : MonoBehaviour
    {
        private IPathModifier[] _modifiers;
        [NonSerialized] private List<GraphNode> _lastCompletedNodePath;
        [NonSerialized] private List<Vector3> lastCompletedVectorPath;
        [SerializeField] private bool drawGizmos;
        [SerializeField] private Transform randomRef;

        private void Awake()
        {
            // Locates the scene's AstarPath before any path is requested through the static
            // StartPath calls.
            AstarPath.FindAstarPath();

            _modifiers = GetComponents<IPathModifier>();
        }

        public void CreateABPath(Vector3 startPoint, Vector3 endPoint, OnPathDelegate pathDelegate)
        {
            var path = ABPath.Construct(startPoint, endPoint, OnPathDone);
            path.callback += pathDelegate;
            // The true argument pushes this request to the front of the pathfinding queue.
            AstarPath.StartPath(path, true);
        }

        public void CreateRandomPath(Vector3 startPoint, int lenght, OnPathDelegate pathDelegate,
            Vector3? aim = null)
        {
            // With an aim, an aimStrength of 1 biases the random search toward that point.
            var path = RandomPath.Construct(startPoint, lenght, OnPathDone);
            if (aim.HasValue)
            {
                path.aim = aim.Value;
                path.aimStrength = 1f;
            }
            path.callback += pathDelegate;
            AstarPath.StartPath(path, true);
        }

        private void PreprocessPath(Path path)
        {
            lastCompletedVectorPath = path.vectorPath;
            _lastCompletedNodePath = path.path;
            RunModifiers(false, _modifiers, path);
        }

        /// <summary>
        /// When postProcess is false, each modifier's Apply runs; when it is true, PreProcess runs
        /// instead. PreprocessPath always passes false.
        /// </summary>
        private static void RunModifiers(bool postProcess, IReadOnlyList<IPathModifier> modifiers, Path path)
        {
            int count = modifiers.Count;
            if (postProcess)
            {
                for (int i = 0; i < count; i++)
                {
                    modifiers[i].PreProcess(path);
                }
            }
            else
            {
                for (int i = 0; i < count; i++)
                {
                    modifiers[i].Apply(path);
                }
            }
        }

        public void OnPathDone(Path p)
        {
            PreprocessPath(p);
        }

        public void OnDrawGizmos()
        {
            // Nothing is drawn until a path has completed. Lines join consecutive points, so a
            // one-point path draws no line.
            if (!drawGizmos || lastCompletedVectorPath == null) return;
            Gizmos.color = Color.blue;
            for (var i = 1; i < lastCompletedVectorPath.Count; i++)
                Gizmos.DrawLine(lastCompletedVectorPath[i - 1], lastCompletedVectorPath[i]);
        }
    }
}
