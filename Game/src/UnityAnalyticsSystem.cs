/*
 * Maps the adapter calls onto Unity Analytics, passing events and transactions straight through
 * and recording level progress as custom events.
 */
using System.Collections.Generic;
using UnityEngine;

public class UnityAnalyticsSystem : IAnalyticsSystemAdapter
{
    public void CustomEvent(string eventName)
    {
        UnityEngine.Analytics.Analytics.CustomEvent(eventName, null);
    }

    public void CustomEvent(string eventName, Dictionary<string, object> parameters)
    {
        UnityEngine.Analytics.Analytics.CustomEvent(eventName, parameters);
    }

    public void Transaction(string productName, float amount, string currencyCode)
    {
        // The float amount is converted to decimal for the Unity API.
        UnityEngine.Analytics.Analytics.Transaction(productName, (decimal)amount, currencyCode);
    }

    public void StartLevel(string levelName)
    {
        // The level name itself is the event name, with key Event set to Start; FailLevel and
        // FinishLevel differ only in that value.
        UnityEngine.Analytics.Analytics.CustomEvent(levelName, new Dictionary<string, object> { { "Event", "Start" } });
    }

    public void FailLevel(string levelName)
    {
        UnityEngine.Analytics.Analytics.CustomEvent(levelName, new Dictionary<string, object> { { "Event", "Fail" } });
    }

    public void FinishLevel(string levelName)
    {
        UnityEngine.Analytics.Analytics.CustomEvent(levelName, new Dictionary<string, object> { { "Event", "Finish" } });
    }
}
