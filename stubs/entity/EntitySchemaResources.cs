// Stands in for the XML schemas that Microsoft's System.Data.Entity.dll embeds (System.Data.Resources.*)
// and that Mono's copy lacks: without them loading any CSDL fails. Mono looks for a missing manifest
// resource through AppDomain.ResourceResolve; this answers those names with the EntityFramework 6
// assembly (NuGet EntityFramework), which embeds the same schemas under the same names.
using System;
using System.Reflection;

namespace KCOMDataModel.DataModel
{
    internal static class EntitySchemaResources
    {
        private static Assembly schemas;

        internal static void Register()
        {
            lock (typeof(EntitySchemaResources))
            {
                if (schemas != null)
                    return;
                schemas = Assembly.Load("EntityFramework, Version=6.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089");
                AppDomain.CurrentDomain.ResourceResolve += (sender, args) =>
                    args.Name.StartsWith("System.Data.Resources.") && schemas.GetManifestResourceInfo(args.Name) != null ? schemas : null;
            }
        }
    }
}
