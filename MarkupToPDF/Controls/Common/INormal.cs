/*
 * Geometry contract with points, width, height and start and end. It repeats IPath members but
 * inherits nothing, so a type must implement it on its own.
 */
using System.Collections.Generic;
using System.Windows;

namespace MarkupToPDF.Controls.Common
{
	public interface INormal
	{
		List<Point> PointSet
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
	}
}
