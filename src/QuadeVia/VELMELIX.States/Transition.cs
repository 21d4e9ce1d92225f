namespace VELMELIX.Transitions
{
    public class Transition
    {
    }
}
