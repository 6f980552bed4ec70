/*
 * An empty class; its CA1812 uninstantiated-class warning is suppressed.
 */
using System.Diagnostics.CodeAnalysis;

[SuppressMessage("Microsoft.Performance", "CA1812")]
class StartupHelper
{
}
