/*
 * Lets code without its own MonoBehaviour start and stop coroutines on one shared component,
 * created on first use on a GameObject kept across scene loads.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 协程运行器
/// </summary>
public class CoroutineRunner : MonoBehaviour
{
	private static CoroutineRunner _instance;

	static CoroutineRunner instance
	{
		get
		{
			if (_instance == null)
			{
				var go = new GameObject("CoroutineRunner");
				DontDestroyOnLoad(go);
				_instance = go.AddComponent<CoroutineRunner>();
			}
			return _instance;
		}
	}

	public static Coroutine RunCoroutine(IEnumerator routine)
	{
		return instance.StartCoroutine(routine);
	}

	public static void StopRun(IEnumerator routine)
	{
		// Stopping by IEnumerator only matches a routine started with that same enumerator object.
		instance.StopCoroutine(routine);
	}
}
