namespace VELMELIX.Controllers.Playables
{
    public enum PlayerStageType
    {
        Wheelable
    }
}
