// Stand-in for the Google Analytics plug-in (an analytics service, not rebuilt): each hit is
// written as a line.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public void LogScreen(string title)
    {
        Host.Write("analytics: screen " + title);
    }

    public void LogEvent(EventHitBuilder builder)
    {
        Host.Write("analytics: event " + builder.category + " / " + builder.action + " / " + builder.label);
    }
}

public class EventHitBuilder
{
    internal string category;
    internal string action;
    internal string label;

    public EventHitBuilder SetEventCategory(string value)
    {
        category = value;
        return this;
    }

    public EventHitBuilder SetEventAction(string value)
    {
        action = value;
        return this;
    }

    public EventHitBuilder SetEventLabel(string value)
    {
        label = value;
        return this;
    }
}
