/*
 * Mouse interaction mode. None is value zero and so is the default.
 */
namespace MarkupToPDF.Controls.Common
{
	public enum MouseMode
	{
		None,
		Panning,
		Zooming,
		Drawing,
		Selecting
	}
}
