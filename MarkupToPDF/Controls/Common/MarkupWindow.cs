/*
 * The two markup windows: the main view and the overview.
 */
namespace MarkupToPDF.Controls.Common
{
	public enum MarkupWindow
	{
		Main,
		OverView
	}
}
