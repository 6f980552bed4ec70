/*
 * Path markup contract that adds only CommentAngle, like IShapeControl without Paint.
 */
using System.Windows;

namespace MarkupToPDF.Controls.Common
{
	public interface IViewBox : IPath, IMarkupCommonData
	{
		double CommentAngle
		{
			get;
			set;
		}
	}
}
