/*
 * Path markup contract that adds a WPF DoubleCollection dash pattern.
 */
using System.Windows.Media;

namespace MarkupToPDF.Controls.Common
{
	public interface IDashControl : IPath, IMarkupCommonData
	{
		DoubleCollection DashSize
		{
			get;
			set;
		}
	}
}
