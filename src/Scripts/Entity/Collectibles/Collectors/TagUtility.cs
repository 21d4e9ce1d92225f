/*
 * Tag names kept as constants; each must match a tag defined in the project's Tag Manager.
 */
namespace VELMELIX.Utility
{
    public static class TagUtility
    {
        public const string CollectibleTag = "Collectible";
        public const string PlacerTag = "Placer";
        public const string ChasmForPoolableCarrierTag = "ChasmForPoolableCarrier";
    }
}
