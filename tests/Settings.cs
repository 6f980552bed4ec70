using System.IO;
using Xunit;

// Every test that reads or writes the settings files shares them, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Writes CommonLib's settings files (MARKUS.ini, FinalService.ini) where it reads them.</summary>
    static class Settings
    {
        public static string Ini => Path.Combine(CommonLib.Common.AppDataFolder, "MARKUS.ini");

        public static void Write(string fileName, string text)
        {
            Directory.CreateDirectory(CommonLib.Common.AppDataFolder);
            File.WriteAllText(Path.Combine(CommonLib.Common.AppDataFolder, fileName), text);
        }
    }
}
