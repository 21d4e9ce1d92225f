// Stand-in for the Talentify analytics service: events with their properties are logged, nothing is sent.
using System.Collections.Generic;
using UnityEngine;

public static class Talentify
{
    public static TalentifyEvent Track() => new TalentifyEvent();
}

public class TalentifyEvent
{
    private readonly List<string> _properties = new List<string>();

    public TalentifyEvent SetProperty(string key, object value)
    {
        _properties.Add(key + "=" + value);
        return this;
    }

    public void SendEvent(string eventName) => Debug.Log($"Talentify.SendEvent({eventName}: {string.Join(", ", _properties)})");
}

public static class TalentifyAnalyticsEvents
{
    public const string EVENT_TOTAL_GAMEPLAY = "#event/TotalGameplay";
    public const string EVENT_LEVEL_DETAILS = "#event/LevelDetails";
    public const string EVENT_PERMANENT_ONLY = "#event/PermanentOnly";
}
