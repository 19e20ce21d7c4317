/*
 * Reads server, database, user name and password from an OLE DB connection string; a value that is
 * not a string comes out null.
 */
using System;
using System.Data.OleDb;

namespace VELVORA.Core.Data
{
    public class ConnectionStringParameter
    {

        public string Server { get; }

        public string DataBaseName { get; }

        public string UserName { get; }

        public string Password { get; }
        public bool WindowsAuth { get; }

        public ConnectionStringParameter(string connectionString)
        {
            var builder = new OleDbConnectionStringBuilder(connectionString);

            Server = builder["Data Source"] as string;
            DataBaseName = builder["Initial Catalog"] as string;
            UserName = builder["User ID"] as string;

            // Windows authentication is recognized only for the exact, case-sensitive value
            // "SSPI", and in that case Password stays null.
            WindowsAuth = builder.ContainsKey("Integrated Security") && "SSPI".Equals(builder["Integrated Security"]);
            
            if (!WindowsAuth) Password = builder["Password"] as string;
        }
    }
}
