/*
 * Exposes StageData, a PlayerStageType, a per-color Availability value, and Unity-style
 * GetComponentsInChildren for implementing components.
 */
using VELMELIX.Controllers.Playables;
using UnityEngine;

namespace VELMELIX.Entity.Passables
{
    public interface IPassableInfoHolder
    {
        StageData StageData { get; }
        PlayerStageType Type { get; }
        float Availability(Color c);
        T[] GetComponentsInChildren<T>();
    }
}
