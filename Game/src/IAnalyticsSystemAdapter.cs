/*
 * Declares the calls that report named events with optional parameters, purchase amounts with a
 * currency code, and a level's start, failure and finish.
 */
using System.Collections.Generic;

public interface IAnalyticsSystemAdapter
{
	void CustomEvent(string eventName);
	void CustomEvent(string eventName, Dictionary<string, object> parameters);
	void Transaction(string productName, float amount, string currencyCode);
	void StartLevel(string levelName);
	void FailLevel(string levelName);
	void FinishLevel(string levelName);
}
