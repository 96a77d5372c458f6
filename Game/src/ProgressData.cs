/*
 * Immutable current and maximum values with their ratio. The constructor rejects a max near zero,
 * the divisor of progress. ToString truncates both, so 2.7 of 10 shows "2/10".
 */
using System;

public struct ProgressData
{
	public ProgressData(float current, float max) : this()
	{
		this.current = current;
		this.max = max;
		if (UnityEngine.Mathf.Approximately(max, 0))
			throw new ArgumentException("Max can't be zero.");
	}

	public float current { get; private set; }

	public float max { get; private set; }

	public float progress
	{
		get
		{
			return current / max;
		}
	}

	public override string ToString()
	{
		return string.Format("{0}/{1}", (int)current, (int)max);
	}
}
