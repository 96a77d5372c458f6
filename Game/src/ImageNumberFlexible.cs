/*
 * Shows a non-negative integer or a string as a row of sprite images, one child per character.
 * ChildNumberArrangement first sets the children from numberPrefab, then each child's
 * SpriteChanger picks the sprite for its character.
 */
using System;
using UnityEngine;

/// <summary>
/// 灵活的显示数字的组件, 并且支持逗号分隔, 位数由数字决定. 通过ChildNumberArrangement组件进行数字对象的排列.
/// </summary>
[RequireComponent(typeof(ChildNumberArrangement))]
public class ImageNumberFlexible : MonoBehaviour
{
	public GameObject numberPrefab;
	/// <summary>
	/// Looked up on every access; RequireComponent keeps it present.
	/// </summary>
	ChildNumberArrangement arrangement
	{
		get
		{
			return GetComponent<ChildNumberArrangement>();
		}
	}

	public bool IsNumberSupport(int number)
	{
		return number >= 0;
	}

	/// <summary>
	/// 支持数字大于等于0
	/// </summary>
	/// <param name="number">Number.</param>
	public void ChangeNumber(int number)
	{
		if (number < 0)
			throw new ArgumentException("Minus number not supported.");

		int digitCount = number.ToString().Length;
		arrangement.ArrangeChildren(digitCount, numberPrefab);
		// i is the power of ten and pos the child index, so the most significant digit goes to the
		// first child: 305 gives children 3, 0, 5.
		for (int i = digitCount - 1, pos = 0; i >= 0; i--, pos++)
		{
			int digit = number / (int)Mathf.Pow(10, i) % 10;
			transform.GetChild(pos).GetComponent<SpriteChanger>().ChangeTo(digit);
		}
	}

	public void ChangeNumber(string numStr)
	{
		if (string.IsNullOrEmpty(numStr))
			throw new ArgumentException("number string is null or empty.");

		arrangement.ArrangeChildren(numStr.Length, numberPrefab);
		for (int i = 0; i < numStr.Length; i++)
		{
			// Each character goes as a one-character string, so commas and other non-digits use
			// SpriteChanger's name lookup.
			transform.GetChild(i).GetComponent<SpriteChanger>().ChangeTo(numStr.Substring(i, 1));
		}
	}
}
