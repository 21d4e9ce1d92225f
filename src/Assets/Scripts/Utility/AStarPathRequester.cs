/*
 * Moves its object along A* paths. OnTargetChange asks the AStarPathCreator on the same object for
 * a path, and its callback stores the waypoints. Update walks them at the MovementBase speed and
 * raises PathDone after the last one. A request counter discards callbacks from superseded
 * requests.
 */
using System;
using System.Collections.Generic;
using VELMELIX.PathFinding;
using UnityEngine;

namespace VELMELIX.Actions.Movement
{
    public class AStarPathRequester : MonoBehaviour, IAStarPathRequester
    {
        public event Action PathDone;

        private AStarPathCreator _pathCreator;
        private MovementBase _movementBase;
        private List<Vector3> _path;
        private int _index;
        private int _request;

        private void Awake()
        {
            _pathCreator = GetComponent<AStarPathCreator>();
            _movementBase = GetComponent<MovementBase>();
        }

        public void OnTargetChange(Vector3 target)
        {
            // Each call gets a fresh number, so a callback from an older request sees a mismatch
            // and is ignored; clearing _path halts movement until the new path arrives.
            var request = ++_request;
            _path = null;
            _pathCreator.CreateABPath(transform.position, target, p =>
            {
                if (request != _request) return;
                _path = p.vectorPath;
                _index = 0;
            });
        }

        private void Update()
        {
            if (_path == null) return;
            var next = _path[_index];
            transform.LookAt(new Vector3(next.x, transform.position.y, next.z));
            transform.position = Vector3.MoveTowards(transform.position, next, _movementBase.Speed * Time.deltaTime);
            // _index advances only after a waypoint is reached. With a 3-point path, reaching
            // point 2 makes _index 3, which ends the path.
            if (transform.position != next || ++_index < _path.Count) return;
            _path = null;
            PathDone?.Invoke();
        }
    }
}
