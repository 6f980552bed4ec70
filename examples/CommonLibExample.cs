using System;
using CommonLib;

namespace Examples
{
    /// <summary>Reads a setting, then the same setting rewritten for use from outside (address and port).</summary>
    static class CommonLibExample
    {
        public static void Run()
        {
            Common.WriteConfigString("Internal", "IP", "127.0.0.1");
            Common.WriteConfigString("External", "IP", "localhost");
            Common.WriteConfigString("PortForwarding", "HUB", "9000:19000");
            Common.WriteConfigString("PortForwarding", "RESOURCE", "9100:19100");
            Common.WriteConfigString("PortForwarding", "BASE", "9200:19200");
            Common.WriteConfigString("Example", "ServiceUrl", "http://127.0.0.1:9000/ServiceDeepView.svc");

            Console.WriteLine("CommonLib, settings in " + Common.AppDataFolder);
            Console.WriteLine("  setting:  " + Common.GetConfigString("Example", "ServiceUrl", ""));
            Console.WriteLine("  external: " + Common.GetConfigString("Example", "ServiceUrl", "", true));
            Console.WriteLine("  IPReplace http://127.0.0.1/tiles: " + Common.IPReplace("http://127.0.0.1/tiles", true));
        }
    }
}
