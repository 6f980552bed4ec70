using System;

namespace Examples
{
    static class Program
    {
        static void Main()
        {
            CommonLibExample.Run();
            AnnPackageExample.Run();
        }
    }
}
