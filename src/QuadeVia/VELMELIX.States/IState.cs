namespace VELMELIX.States
{
    public interface IState
    {
    }
}
