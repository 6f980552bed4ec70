using System.Configuration;
using System.Data.EntityClient;

namespace KCOMDataModel.Common
{
    /// <summary>
    /// Entity connection strings of the system database and of a project's database, from the
    /// running program's appSettings: "KCOMDatabase" is the system database file, "CIDatabase" the
    /// file of a project's database with {0} standing for the project number.
    /// </summary>
    public static class ConnectStringBuilder
    {
        public static EntityConnectionStringBuilder KCOMConnectionString()
        {
            return Build("KCOMModel", ConfigurationManager.AppSettings["KCOMDatabase"]);
        }

        public static EntityConnectionStringBuilder ProjectCIConnectString(string projectNo)
        {
            return Build("CIModel", string.Format(ConfigurationManager.AppSettings["CIDatabase"], projectNo));
        }

        private static EntityConnectionStringBuilder Build(string model, string file)
        {
            return new EntityConnectionStringBuilder
            {
                Metadata = string.Format("res://KCOMDataModel/{0}.csdl|res://KCOMDataModel/{0}.ssdl|res://KCOMDataModel/{0}.msl", model),
                Provider = "System.Data.SQLite",
                ProviderConnectionString = "Data Source=" + file + ";DateTimeFormat=ISO8601;DateTimeKind=Unspecified"
            };
        }
    }
}
