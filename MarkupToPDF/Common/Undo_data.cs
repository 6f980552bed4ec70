/*
 * One entry of undo history: the event kind, the markups it affects as Multi_Undo_data items, a
 * time stamp, an IsUndo flag and style values kept for the whole entry.
 */
using MarkupToPDF.Controls.Common;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace MarkupToPDF.Common
{
	public class Undo_data
	{
		public Event_Type Event
		{
			get;
			set;
		}

		public List<Multi_Undo_data> Markup_List
		{
			get;
			set;
		}

		public bool IsUndo
		{
			get;
			set;
		}

		public DateTime EventTime
		{
			get;
			set;
		}

		public double LineSize
		{
			get;
			set;
		}

		public double Interval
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
	}
}
