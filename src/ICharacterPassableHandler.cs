/*
 * Contract for a character moving through stages: its transforms, current and all StageData, an
 * airborne flag, a ball count, a stage ratio, and a StageChange event that passes the handler
 * itself.
 */
using System;
using System.Collections.Generic;
using VELMELIX.Controllers.Playables;
using UnityEngine;

namespace VELMELIX.Entity.Passables
{
    public interface ICharacterPassableHandler
    {
        event Action<ICharacterPassableHandler> StageChange;
        /// <summary>
        /// transform and the GetComponent members match Component's own, so a MonoBehaviour meets
        /// them without writing them.
        /// </summary>
        Transform transform { get; }
        Transform TargetTransform { get; }
        StageData CurrentStageData { get; }
        IEnumerable<StageData> Stages { get; }
        bool IsOnAir { get; }
        int GetBallCount();
        void AllowTakenBallCount(int count);
        float GetRatio();
        void SetStageWithoutLerp(float ratio);
        T GetComponent<T>();
        T GetComponentInChildren<T>();
    }
}
