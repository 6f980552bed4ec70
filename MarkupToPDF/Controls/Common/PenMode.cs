/*
 * Declares PenMode, a public class with no members.
 */
using System.Windows;
using System.Windows.Controls;

namespace MarkupToPDF.Controls.Common
{
    public class PenMode
    {
    }
}
