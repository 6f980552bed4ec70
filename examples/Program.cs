using System;

namespace Examples
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            CommonLibExample.Run();
            AnnPackageExample.Run();
            // WPF does not run under Mono: the markup example runs on Windows only.
            if (Type.GetType("Mono.Runtime") == null)
                MarkupExample.Run();
            else
                Console.WriteLine("Markup (WPF): built, not run under Mono");
        }
    }
}
