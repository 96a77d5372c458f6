// Stands in for Unity Analytics (UnityEngine.Analytics): the events are recorded in memory (Recorded) instead of
// being sent, and each prints one Debug.Log line (the event's name and parameters).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok }

    public static class Analytics
    {
        public static readonly List<KeyValuePair<string, IDictionary<string, object>>> Recorded = new List<KeyValuePair<string, IDictionary<string, object>>>();

        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            lock (Recorded) Recorded.Add(new KeyValuePair<string, IDictionary<string, object>>(customEventName, eventData));
            Debug.Log("Analytics " + customEventName + (eventData == null ? "" : ": " + string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value))));
            return AnalyticsResult.Ok;
        }

        // Recorded as the custom event "transaction".
        public static AnalyticsResult Transaction(string productId, decimal amount, string currency)
        {
            return CustomEvent("transaction", new Dictionary<string, object> { { "productId", productId }, { "amount", amount }, { "currency", currency } });
        }
    }
}
