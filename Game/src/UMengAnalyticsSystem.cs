/*
 * Forwards analytics calls to an Android Java object, one Call per event, and throws for inputs it
 * cannot express; GameAnalytics catches those throws.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UMengAnalyticsSystem : IAnalyticsSystemAdapter
{
    private AndroidJavaObject jo;
    private static Dictionary<string, int> currencyTypes;

    public UMengAnalyticsSystem()
    {
        // Built at construction, so creating this adapter requires the Android Java bridge.
        jo = new AndroidJavaObject("com.melnelio.sdkintergration.umeng");
    }

    public void CustomEvent(string eventName)
    {
        jo.Call("CustomEvent", eventName);
    }

    public void CustomEvent(string eventName, Dictionary<string, object> parameters)
    {
        // More than one entry throws; an empty dictionary makes no call at all; a single entry
        // sends its key and its value as a string.
        if (parameters.Count > 1)
        {
            throw new Exception("UMengAnalyticsSystem not support more than 1 parameter");
        }

        foreach (var param in parameters)
        {
            jo.Call("CustomEvent", eventName, param.Key, param.Value.ToString());
        }
    }

    public void Transaction(string productName, float amount, string currencyCode)
    {
        // productName is not sent. Only IDR and INR are accepted, passed as 21 and 22; any other
        // code throws.
        switch (currencyCode)
        {
            case "IDR":
                jo.Call("Transaction", amount, 21);
                break;
            case "INR":
                jo.Call("Transaction", amount, 22);
                break;
            default:
                throw new Exception("Not support currency code " + currencyCode);
        }
    }

    public void StartLevel(string levelName)
    {
        jo.Call("StartLevel", levelName);
    }

    public void FailLevel(string levelName)
    {
        jo.Call("FailLevel", levelName);
    }

    public void FinishLevel(string levelName)
    {
        jo.Call("FinishLevel", levelName);
    }
}
