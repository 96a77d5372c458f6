/*
 * Checks the local date every five seconds from a coroutine on a hidden singleton that persists
 * across scenes, and calls dateChangedNotify when the day differs from the last check. Polling
 * starts in Start, so nothing is detected until the instance is first accessed.
 */
using System;
using UnityEngine;
using System.Collections;

/// <summary>
///日期变更检测器
/// </summary>
public class DateChangeDetector : MonoBehaviour
{
	private static DateChangeDetector _instance;
	public Action dateChangedNotify;

	public static DateChangeDetector instance
	{
		get
		{
			if (_instance == null)
			{
				var go = new GameObject("DateChangeDetector") { hideFlags = HideFlags.HideInHierarchy };
				DontDestroyOnLoad(go);
				_instance = go.AddComponent<DateChangeDetector>();
			}
			return _instance;
		}
	}

	void Start()
	{
		StartCoroutine(detect());
	}

	IEnumerator detect()
	{
		DateTime last = DateTime.Today;
		WaitForSeconds wait = new WaitForSeconds(5f);
		while (true)
		{
			if (DateTime.Today != last && dateChangedNotify != null)
			{
				dateChangedNotify();
			}
			// last is updated even when there is no subscriber, so a subscriber added later is not
			// told about an earlier change.
			last = DateTime.Today;

			yield return wait;
		}
	}
}
