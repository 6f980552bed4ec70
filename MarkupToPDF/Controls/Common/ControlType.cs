/*
 * Identifies the kind of each markup, as held in IMarkupCommonData.ControlType.
 */
namespace MarkupToPDF.Controls.Common
{
	public enum ControlType
	{
		/// <summary>
		/// None is value zero, so a ControlType field or property that is never assigned reads as
		/// None.
		/// </summary>
		None,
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
		ArrowTransTextControl,
		ArrowTextBorderControl,
		ArrowTransTextBorderControl,
		ArrowTextCloudControl,
		ArrowTransTextCloudControl,
		PolygonControl,
		PolygonCloud,
		PenControl,
		ImgControl,
		Date,
		Sign,
		Symbol,
		Mark,
		Stamp,
		Ink,
		InsideWhite,
		OverlapWhite,
		ClipWhite,
		Coordinate
	}
}
