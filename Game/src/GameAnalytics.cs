/*
 * Fans every analytics call out to a fixed list of adapters, so callers report an event once and
 * each backend receives it. The lazily built singleton fills the list with the Unity adapter first
 * and the UMeng adapter second, and every method walks that list in that order. Each adapter call
 * sits in its own try/catch, so an exception from one backend is logged as a warning and the
 * remaining adapters still run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameAnalytics : IAnalyticsSystemAdapter
{
    private static GameAnalytics _instance;
    /// <summary>
    /// List order is the dispatch order; the list is filled only in the constructor.
    /// </summary>
    private List<IAnalyticsSystemAdapter> analyticsSystems;

    #region singleton
    private GameAnalytics()
    {
        analyticsSystems = new List<IAnalyticsSystemAdapter>();

        analyticsSystems.Add(new UnityAnalyticsSystem());
        analyticsSystems.Add(new UMengAnalyticsSystem());
    }

    public static GameAnalytics instance
    {
        get
        {
            // Created on first access; every later call returns the same object, so the adapters
            // are constructed once.
            if (_instance == null)
            {
                _instance = new GameAnalytics();
            }
            return _instance;
        }
    }
    #endregion

    public void CustomEvent(string eventName)
    {
        foreach (var system in analyticsSystems)
        {
            try {
                system.CustomEvent(eventName);
            }
            catch (Exception e)
            {
                Debug.LogWarning("Analytics system fail with: " + e);
            }
        }
    }

    /// <summary>
    /// An adapter that rejects the parameters, such as one that accepts at most one entry, throws
    /// here and is skipped after the warning, while the other adapters still record the event.
    /// </summary>
    public void CustomEvent(string eventName, Dictionary<string, object> parameters)
    {
        foreach (var system in analyticsSystems)
        {
            try
            {
                system.CustomEvent(eventName, parameters);
            }
            catch (Exception e)
            {
                Debug.LogWarning("Analytics system fail with: " + e);
            }
        }
    }

    public void Transaction(string productName, float amount, string currencyCode)
    {
        foreach (var system in analyticsSystems)
        {
            try
            {
                system.Transaction(productName, amount, currencyCode);
            }
            catch (Exception e)
            {
                Debug.LogWarning("Analytics system fail with: " + e);
            }
        }
    }

    public void StartLevel(string levelName)
    {
        foreach (var system in analyticsSystems)
        {
            try
            {
                system.StartLevel(levelName);
            }
            catch (Exception e)
            {
                Debug.LogWarning("Analytics system fail with: " + e);
            }
        }
    }

    public void FailLevel(string levelName)
    {
        foreach (var system in analyticsSystems)
        {
            try
            {
                system.FailLevel(levelName);
            }
            catch (Exception e)
            {
                Debug.LogWarning("Analytics system fail with: " + e);
            }
        }
    }

    public void FinishLevel(string levelName)
    {
        foreach (var system in analyticsSystems)
        {
            try
            {
                system.FinishLevel(levelName);
            }
            catch (Exception e)
            {
                Debug.LogWarning("Analytics system fail with: " + e);
            }
        }
    }
}
