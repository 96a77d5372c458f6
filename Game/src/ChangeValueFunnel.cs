/*
 * Hands an accumulated amount to the callback gradually. AddChangeValue adds to a pending total,
 * and each Update passes on a fraction of what remains until it drops to 0.1 or less, when the
 * rest is sent and cleared.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class ChangeValueFunnel
{
	public ChangeValueFunnel(Action<float> changeValueAction, float stepSizeDivider = 6.5f)
	{
		toChangeValue = 0f;
		this.stepSizeDivider = stepSizeDivider;
		callback = changeValueAction;
	}

	const float STOPPING_VALUE = 0.1f;
	float toChangeValue;
	Action<float> callback;
	float stepSizeDivider;

	public void Update()
	{
		if (toChangeValue == 0f)
			return;

		if (Math.Abs(toChangeValue) > STOPPING_VALUE)
		{
			// With the default divider of 6.5, a pending 13 sends 2 and leaves 11.
			float stepSize = toChangeValue / stepSizeDivider;
			toChangeValue -= stepSize;
			if (callback != null)
			{
				callback(stepSize);
			}
		}
		else
		{
			if (callback != null)
			{
				callback(toChangeValue);
			}
			toChangeValue = 0f;
		}
	}

	public void AddChangeValue(float addValue)
	{
		toChangeValue += addValue;
	}

	public void Stop()
	{
		toChangeValue = 0f;
	}
}
