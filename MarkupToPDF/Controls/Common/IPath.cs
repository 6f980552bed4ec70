/*
 * Path markup contract. It adds a point list, line size, WPF geometry, width, height and a user ID
 * to the common markup data.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace MarkupToPDF.Controls.Common
{
	public interface IPath : IMarkupCommonData
	{
		List<Point> PointSet
		{
			get;
			set;
		}

		double LineSize
		{
			get;
			set;
		}

		Geometry PathData
		{
			get;
			set;
		}

		double Width
		{
			get;
			set;
		}

		double Height
		{
			get;
			set;
		}

		string UserID
		{
			get;
			set;
		}
	}
}
