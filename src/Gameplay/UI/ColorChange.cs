/// <summary>
/// Unlockable asset whose ReturnName returns its Unity object name.
/// </summary>
public class ColorChange : Unlockable
{
    public string ReturnName() => name;
}
