/// <summary>
/// Unlockable asset whose ReturnName returns the asset's Unity object name.
/// </summary>
public class CollectableObject : Unlockable
{
    public string ReturnName() => name;
}
