/*
 * Turns style and weight names into WPF font values. Matching is exact and case-sensitive.
 */
using System.Windows;

namespace MarkupToPDF.Common
{
	public static class StringToFont
	{
		public static FontStyle ConFontStyle(string fontStyle)
		{
			if (fontStyle == "Italic")
			{
				return FontStyles.Italic;
			}
			// Any other text, including "italic" or null, gives Normal.
			return FontStyles.Normal;
		}

		public static FontWeight ConFontWeight(string fontWeight)
		{
			if (fontWeight == "Bold")
			{
				return FontWeights.Bold;
			}
			if (fontWeight == "ExtraBold")
			{
				return FontWeights.ExtraBold;
			}
			// Only "Bold" and "ExtraBold" are recognised, so a name such as "SemiBold" falls back
			// to Normal.
			return FontWeights.Normal;
		}
	}
}
