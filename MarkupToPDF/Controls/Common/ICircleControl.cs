/*
 * Circle markup contract: shape and path data plus SetCenterXY.
 */
using System.Windows;

namespace MarkupToPDF.Controls.Common
{
	public interface ICircleControl : IShapeControl, IPath, IMarkupCommonData
	{
		void SetCenterXY();
	}
}
