/// <summary>
/// String constants for event and parameter names, grouped in nested static classes; every value
/// except Chest.NameSpace matches its field name.
/// </summary>
public static class GameEvents
{
    public const string ChestOpened = "ChestOpened";
    public const string NoThanksGiveUp = "NoThanksGiveUp";

    public static class Chest
    {
        public const string NameSpace = "Chest";
        public const string ChestType = "ChestType";
        public const string ChestCount = "ChestCount";
    }

    public static class Video
    {
        public const string Ad_type = "Ad_type";
    }
}
