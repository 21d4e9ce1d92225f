using VELMELIX.Controllers.Playables;

namespace VELMELIX.Entity.Passables
{
    public interface IPassableInfoHolder
    {
        StageData StageData { get; }
        PlayerStageType Type { get; }
        float Availability(UnityEngine.Color c);
        T[] GetComponentsInChildren<T>();
    }
}
