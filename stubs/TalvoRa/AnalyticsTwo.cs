// Stand-in for the TalvoRa analytics SDK: the progression and skin-try statuses its calls take.
namespace TalvoRa.SDK.AnalyticsTwo
{
    public enum PT
    {
        Fail
    }

    public enum SHOT
    {
        Stage_Successful,
        Stage_Unsuccessful
    }
}
