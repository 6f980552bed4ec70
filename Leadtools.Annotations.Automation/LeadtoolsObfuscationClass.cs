/*
 * An empty internal class; its CA1812 uninstantiated-class warning is suppressed.
 */
using System.Diagnostics.CodeAnalysis;

namespace Leadtools.Annotations.Automation {
   [SuppressMessage("Microsoft.Performance", "CA1812")]
   internal class LeadtoolsObfuscationClass {
   }
}
