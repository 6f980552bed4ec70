/*
 * Common markup data plus a canvas position as X and Y.
 */
namespace MarkupToPDF.Controls.Common
{
	public interface IMarkupControlData : IMarkupCommonData
	{
		double CanvasX
		{
			get;
			set;
		}

		double CanvasY
		{
			get;
			set;
		}
	}
}
