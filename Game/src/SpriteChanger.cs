/*
 * Sets the sprite of the first Image on this object or its children, inactive ones included,
 * either by array index or from a string. A string that parses as an integer is used as an index;
 * otherwise it is looked up by name.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sprite变换器. 用于对数字和字符的图片进行替换.
/// </summary>
public class SpriteChanger : MonoBehaviour
{
	public Sprite[] sprites;

	Image img
	{
		get
		{
			return GetComponentInChildren<Image>(true);
		}
	}

	public void ChangeTo(int index)
	{
		if (index < 0 || index >= sprites.Length)
			throw new System.ArgumentException(string.Format("Sprite index {0} out of range [0,{1}]", index, sprites.Length - 1));

		img.sprite = sprites[index];
	}

	public void ChangeTo(string numStr)
	{
		int index = 0;
		if (int.TryParse(numStr, out index))
		{
			ChangeTo(index);
			return;
		}

		string target = "Text_";
		// A comma maps to the sprite named "Text_Comma"; a name with no match leaves the current
		// sprite unchanged.
		target += (numStr == ",") ? "Comma" : numStr ;
		for (int i = 0; i < sprites.Length; i++)
		{
			if (sprites[i].name == target)
			{
				img.sprite = sprites[i];
				break;
			}
		}
	}
}
