/*
 * Shows one achievement sprite in an Image, picked either by index from the sprite array or at
 * random.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class AchievementIcon : MonoBehaviour 
{
	public Image icon;
	public Sprite[] allAchievementIcons;
	
	public void SetAchievement(int achievementIndex) 
	{
		if (achievementIndex < 0 || achievementIndex >= allAchievementIcons.Length)
		{
			throw new ArgumentException("Achievement index is out of range.");
		}
		icon.sprite = allAchievementIcons[achievementIndex];
	}

	public void RandomSetAchievement()
	{
		// The integer overload of Random.Range excludes its upper bound, so the index always falls
		// within the array; an empty array still fails on indexing.
		this.icon.sprite = this.allAchievementIcons [UnityEngine.Random.Range(0, this.allAchievementIcons.Length)];
	}
}
