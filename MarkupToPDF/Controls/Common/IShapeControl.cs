/*
 * Path markup contract that adds CommentAngle and a PaintSet fill mode.
 */
using System.Windows;

namespace MarkupToPDF.Controls.Common
{
	public interface IShapeControl : IPath, IMarkupCommonData
	{
		double CommentAngle
		{
			get;
			set;
		}

		PaintSet Paint
		{
			get;
			set;
		}
	}
}
