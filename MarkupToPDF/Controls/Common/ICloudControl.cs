/*
 * Cloud markup contract: path data plus Toler, ArcLength and DrawingCloud.
 */
using System.Windows;

namespace MarkupToPDF.Controls.Common
{
	public interface ICloudControl : IPath, IMarkupCommonData
	{
		double Toler
		{
			get;
			set;
		}

		double ArcLength
		{
			get;
			set;
		}

		void DrawingCloud();
	}
}
