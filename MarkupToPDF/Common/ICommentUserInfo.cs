/*
 * Callbacks a markup object implements when it is drawn by mouse, has a control point moved, is
 * translated or is refreshed.
 */
using System.Windows;

namespace MarkupToPDF.Common
{
	public interface ICommentUserInfo
	{
		void OnCreatingMouseMove(Point pt, bool bAxisLocked, bool bShiftKeyPressed);

		void OnMoveCtrlPoint(Point pt, double dx, double dy);

		void OnTranslate(double dx, double dy);

		void UpdateControl();
	}
}
