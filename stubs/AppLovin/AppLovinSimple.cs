// Stand-in for AppLovin: the SDK key the game hands to IronSource.
public static class AppLovinSimple
{
    public static string sdkKey = "APPLOVIN_SDK_KEY";
}
