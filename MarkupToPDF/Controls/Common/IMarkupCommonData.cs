/*
 * Data shared by every markup interface that derives from this one: selection flag, start and end
 * points, and control kind.
 */
using System.Windows;

namespace MarkupToPDF.Controls.Common
{
	public interface IMarkupCommonData
	{
		bool IsSelected
		{
			get;
			set;
		}

		Point StartPoint
		{
			get;
			set;
		}

		Point EndPoint
		{
			get;
			set;
		}

		ControlType ControlType
		{
			get;
			set;
		}
	}
}
