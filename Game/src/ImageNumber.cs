using UnityEngine;

/// <summary>
/// 显示数字, 使用固定长度的Image组合, 不带逗号. 要支持更长数字需要增加Image数量.
/// </summary>
public class ImageNumber : MonoBehaviour
{
	public SpriteChanger[] numbers;

	/// <summary>
	/// 改变显示的数字. 超出Image个数的高位不显示.
	/// 右侧数对应图片下标小, 图片应按数字大小放置.
	/// （布局从低位到高位）
	/// </summary>
	public void ChangeNumber(int targetNumber)
	{
		// Digit i is (n / 10^i) % 10, so element 0 is the ones place. For 4057 that gives 7, 5, 0,
		// 4.
		for (int i = 0; i < numbers.Length; i++)
		{
			numbers[i].ChangeTo(targetNumber / (int)Mathf.Pow(10, i) % 10);
		}
	}
}
