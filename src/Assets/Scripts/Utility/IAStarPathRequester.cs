/*
 * Contract for requesting a path to a target, with PathDone as the completion signal.
 */
using System;
using UnityEngine;

namespace VELMELIX.Actions.Movement
{
    public interface IAStarPathRequester
    {
        event Action PathDone;
        void OnTargetChange(Vector3 target);
    }
}
