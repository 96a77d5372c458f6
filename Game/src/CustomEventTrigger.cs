/*
 * Holds an analytics event name, optionally with a parameter dictionary, and replays it through
 * GameAnalytics each time Trigger is called.
 */
using System.Collections.Generic;

public class CustomEventTrigger
{
    private bool withParameter;
    private string eventName;
    private Dictionary<string, object> parameters;

    #region ctor
    public CustomEventTrigger(string eventName)
    {
        this.eventName = eventName;
        withParameter = false;
    }

    /// <summary>
    /// The dictionary is kept by reference, so changes made to it after construction appear in
    /// later triggers.
    /// </summary>
    public CustomEventTrigger(string eventName, Dictionary<string, object> parameters)
    {
        this.eventName = eventName;
        withParameter = true;
        this.parameters = parameters;
    }
    #endregion

    public void Trigger()
    {
        if (withParameter)
        {
            GameAnalytics.instance.CustomEvent(eventName, parameters);
        }
        else
        {
            GameAnalytics.instance.CustomEvent(eventName);
        }
    }
}
