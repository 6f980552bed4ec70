/*
 * Names match ControlType's line kinds, but each number is one lower, because ControlType starts
 * with None.
 */
namespace MarkupToPDF.Controls.Common
{
	public enum LineStyleSet
	{
		SingleLine,
		ArrowLine,
		CancelLine,
		TwinLine,
		DimLine
	}
}
