// Build-time adapter of the served SQLite provider (not part of the program): System.Data.SQLite.Linq
// 1.0.115.5 (the EF4 provider services) is retargeted at System.Data.SQLite 2.0.4, where
// SQLiteConnection.ParseConnectionString(string, bool, bool) became (string, bool, bool, bool strict).
// Usage: mono Retarget.exe <System.Data.SQLite.Linq.dll in> <System.Data.SQLite.dll 2.0.4> <out>
using System;
using System.Linq;
using Mono.Cecil;
using Mono.Cecil.Cil;

static class Retarget
{
    static void Main(string[] args)
    {
        var sqlite = ModuleDefinition.ReadModule(args[1]);
        var linq = ModuleDefinition.ReadModule(args[0]);
        linq.AssemblyReferences.First(r => r.Name == "System.Data.SQLite").Version = sqlite.Assembly.Name.Version;
        var parse = sqlite.GetType("System.Data.SQLite.SQLiteConnection").Methods
            .First(m => m.Name == "ParseConnectionString" && m.Parameters.Count == 4 && m.Parameters[0].ParameterType.Name == "String");
        foreach (var method in linq.Types.SelectMany(t => t.Methods).Where(m => m.HasBody))
        {
            var il = method.Body.GetILProcessor();
            foreach (var call in method.Body.Instructions.Where(i => i.Operand is MethodReference r
                && r.Name == "ParseConnectionString" && r.Parameters.Count == 3).ToList())
            {
                il.InsertBefore(call, il.Create(OpCodes.Ldc_I4_0));
                call.Operand = linq.ImportReference(parse);
            }
        }
        linq.Write(args[2]);
    }
}
