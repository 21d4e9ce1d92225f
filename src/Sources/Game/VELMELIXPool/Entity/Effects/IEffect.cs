namespace VELMELIX.Entity.Effects
{
    public interface IEffect
    {
    }
}
