namespace VELMELIX.Entity.Environment
{
    public interface IBoundHolder
    {
    }
}
