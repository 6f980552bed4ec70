/*
 * Text markup contract that adds a WPF font family and an editing-mode flag.
 */
using System.Windows;
using System.Windows.Media;

namespace MarkupToPDF.Controls.Common
{
	public interface ITextControl : IPath, IMarkupCommonData
	{
		FontFamily TextFamily
		{
			get;
			set;
		}

		bool IsEditingMode
		{
			get;
			set;
		}
	}
}
