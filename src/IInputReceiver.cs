/*
 * Raises 2D input via OnInputCallback. IsFirstMove is write-only, which lets callers reset
 * first-move handling.
 */
using System;
using UnityEngine;

namespace VELMELIX.Actions.Movement
{
    public interface IInputReceiver
    {
        event Action<Vector2> OnInputCallback;
        bool IsFirstMove { set; }
    }
}
