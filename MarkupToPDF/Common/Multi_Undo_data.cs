/*
 * Holds one markup's points, line size, dash pattern, opacity, paint mode and angle. Undo_data
 * keeps a list of these in Markup_List, so one undo entry can cover several markups.
 */
using MarkupToPDF.Controls.Common;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace MarkupToPDF.Common
{
	public class Multi_Undo_data
	{
		public CommentUserInfo Markup
		{
			get;
			set;
		}

		public List<System.Windows.Point> PointSet
		{
			get;
			set;
		}

		public double LineSize
		{
			get;
			set;
		}

		public DoubleCollection DashSize
		{
			get;
			set;
		}

		public double Opacity
		{
			get;
			set;
		}

		public PaintSet paint
		{
			get;
			set;
		}

		public double Angle
		{
			get;
			set;
		}
	}
}
