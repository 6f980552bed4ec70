/*
 * Subset of ControlType names with no None and no ArrowTrans kinds. For example, SingleLine is 0
 * here but 1 in ControlType, so convert by name, not by number.
 */
namespace MarkupToPDF.Controls.Common
{
	public enum SelectControl
	{
		SingleLine,
		ArrowLine,
		CancelLine,
		TwinLine,
		DimLine,
		ChainLine,
		ArcLine,
		ArcArrow,
		ArrowMultiLine,
		Rectangle,
		RectCloud,
		Circle,
		Triangle,
		TextControl,
		TextBorder,
		TextCloud,
		ArrowTextControl,
		ArrowTextBorderControl,
		ArrowTextCloudControl,
		PolygonControl,
		PolygonCloud,
		PenControl,
		ImgControl,
		Date
	}
}
