// Stands in for CHARINDEX(search, target), which System.Data.SQLite.Linq emits for String.Contains and which
// the SQLite build bundled with System.Data.SQLite 1.0 carries; Debian's libsqlite3 has no such function.
// Gives the 1-based position of search in target, 0 when absent, NULL when either is NULL.
using System;
using System.Data.SQLite;

namespace KCOMDataModel.DataModel
{
    [SQLiteFunction(Name = "CHARINDEX", Arguments = 2, FuncType = FunctionType.Scalar)]
    internal class CharIndexFunction : SQLiteFunction
    {
        private static bool registered;

        internal static void Register()
        {
            lock (typeof(CharIndexFunction))
            {
                if (!registered)
                    SQLiteFunction.RegisterFunction(typeof(CharIndexFunction));
                registered = true;
            }
        }

        public override object Invoke(object[] args)
        {
            if (args[0] is DBNull || args[1] is DBNull)
                return DBNull.Value;
            return ((string)args[1]).IndexOf((string)args[0], StringComparison.Ordinal) + 1;
        }
    }
}
