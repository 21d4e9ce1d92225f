using System.Collections.Generic;

public class LossObjectHandler : EndingObjectHandler
{
    protected override void StartLevelCoroutine()
    {
    }

    public override void SetTexts(bool succesfull, Dictionary<int, string> standings, int playerIndex)
    {
    }

    protected override void ToggleRVButton(bool available)
    {
    }
}
