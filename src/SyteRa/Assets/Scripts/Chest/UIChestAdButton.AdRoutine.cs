using System.Collections;

public partial class UIChestAdButton
{
    private IEnumerator AdRoutine()
    {
        yield break;
    }
}
