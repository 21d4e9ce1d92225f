namespace VELMELIX.Managers
{
    public static class CharacterValueManager
    {
        public static BonusStage[] BonusStageList { get; set; }
        public static CollectibleManagerSO CollectibleManagerSo { get; set; }
        public static int CollectibleSkinCount { get; set; }
    }
}
