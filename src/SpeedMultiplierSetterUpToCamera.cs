/*
 * Starts the MovementBase speed-up-and-down coroutine on this object each time its renderer
 * becomes visible to a camera.
 */
using VELMELIX.Actions.Movement;
using UnityEngine;

public class SpeedMultiplierSetterUpToCamera : MonoBehaviour
{
    MovementBase _movementBase;
    void Awake()
    {
        _movementBase = GetComponent<MovementBase>();
    }

    private void OnBecameVisible()
    {
        StartCoroutine(_movementBase.SpeedUpAndDown());
        print("VISIBLE");
    }
}
