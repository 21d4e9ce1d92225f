/// <summary>
/// End-screen object shown only on a loss: it inverts ShowsFor and keeps the rest of
/// WinObjectHandler's flow.
/// </summary>
public class LossObjectHandler : WinObjectHandler
{
    protected override bool ShowsFor(bool succesfull) => !succesfull;
}
