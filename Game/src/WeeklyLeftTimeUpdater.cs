/*
 * Counts down each frame to the next local Monday midnight and, once that passes, moves the target
 * a week on.
 */
using UnityEngine;

[RequireComponent(typeof(UnityEngine.UI.Text))]
public class WeeklyLeftTimeUpdater : MonoBehaviour {
	const System.DayOfWeek firstDayOfWeek = System.DayOfWeek.Monday;
	System.DateTime firstDayOfNextWeek;
	UnityEngine.UI.Text display;
	void Awake()
	{
		display = GetComponent<UnityEngine.UI.Text>();
	}
	void OnEnable()
	{
		calculateNextWeekDate();
	}
	void Update () {
		if(System.DateTime.Now > firstDayOfNextWeek)
		{
			calculateNextWeekDate();
		}
		System.TimeSpan time = firstDayOfNextWeek - System.DateTime.Now;
		display.text = string.Format("Ends In: {0}d {1}h {2}m {3}s", time.Days, time.Hours, time.Minutes, time.Seconds);
	}
	void calculateNextWeekDate()
	{
		// Starting from tomorrow means a Monday targets the following Monday; a Wednesday at 15:00
		// gives 4d 9h 0m 0s.
		System.DateTime next = System.DateTime.Now.AddDays(1);
		while(next.DayOfWeek != firstDayOfWeek)
		{
			next = next.AddDays(1);
		}
		// The time of day is dropped, so the target is midnight.
		firstDayOfNextWeek = new System.DateTime(next.Year, next.Month, next.Day);
	}
}
