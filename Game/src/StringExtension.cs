namespace ValtaLin
{
	public static class StringExtension
	{
		/// <summary>
		/// Util.FormatDigit as an extension: "3000000".FormatDigit() gives "3M".
		/// </summary>
		public static string FormatDigit(this string digitStr)
		{
			return Util.FormatDigit(digitStr);
		}
	}
}
