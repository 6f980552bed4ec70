using System;
using Leadtools.Annotations.Automation;

namespace Examples
{
    /// <summary>An annotations package that offers two automation objects.</summary>
    class ShapesPackage : IAnnPackage
    {
        public string FriendlyName { get { return "Shapes"; } }
        public string Description { get { return "Line and rectangle"; } }
        public string Author { get { return "Example Shapes Team"; } }

        public AnnAutomationObject[] GetAutomationObjects()
        {
            return new[]
            {
                new AnnAutomationObject { Id = 1, Name = "Line", GroupName = "Lines", LabelTemplate = "L", NextNumber = 1 },
                new AnnAutomationObject { Id = 2, Name = "Rectangle", GroupName = "Shapes", LabelTemplate = "R", NextNumber = 1 },
            };
        }
    }

    static class AnnPackageExample
    {
        public static void Run()
        {
            IAnnPackage package = new ShapesPackage();
            Console.WriteLine("Package " + package.FriendlyName + " (" + package.Description + ", by " + package.Author + ")");
            foreach (AnnAutomationObject obj in package.GetAutomationObjects())
                Console.WriteLine("  " + obj.Id + " " + obj.Name + " in " + obj.GroupName + ", next label " + obj.LabelTemplate + obj.NextNumber);
        }
    }
}
