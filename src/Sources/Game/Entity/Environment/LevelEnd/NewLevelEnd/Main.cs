/// <summary>
/// Static holder of one shared VELMELIXSaveManager, created once with the class.
/// </summary>
public static class Main
{
    public static VELMELIXSaveManager VELMELIXSaveManager { get; } = new VELMELIXSaveManager();
}
