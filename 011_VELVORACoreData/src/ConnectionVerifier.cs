/*
 * Checks database connections and determines the SQL Server major version. Every IsMin and IsMax
 * check and GetMajorServerVersion use the larger of the server's reported major version and the
 * current database's compatibility level divided by ten. Each check therefore runs a query against
 * sys.databases and needs an open connection. IsAzure instead asks SERVERPROPERTY through an
 * IDbConnector and reports true when EngineEdition exceeds 4.
 */
using System;
using System.Data.Common;
using System.Data.OleDb;
using VELVORA.Core.Contracts.Data;

namespace VELVORA.Core.Data
{
    public class ConnectionVerifier
    {
        /// <summary>
        /// Only a null connection is rejected, with a message asking the user to check the
        /// connection configuration and authentication; an existing but closed connection passes.
        /// </summary>
        public void Verify(OleDbConnection con)
        {
            if (con == null)
                throw new Exception("Die Verbindung zur Datenbank konnte nicht hergestellt werden.\r\n" +
                    "Bitte prüfen Sie die Konfigurationen in Ihrer Udl-Datei bzw. die Authentifizierung am SQL-Server.\r\n" +
                    "\r\n" +
                    "Führen Sie auf dem SQL-Server das DB-Admin Tool als Administrator aus, wählen die GEObüro.udl Datei aus und\r\n" +
                    "klicken auf 'Administration'->'Passwort für den GEObüro-Benutzer zurücksetzen'.");

        }

        public static bool IsMinSQL2008(DbConnection con)
        {
            return GetMajorServerVersionNumber(con) >= 10;
        }

        public static bool IsMinSQL2012(DbConnection con)
        {
            return GetMajorServerVersionNumber(con) >= 11;
        }

        public static bool IsMinSQL2014(DbConnection con)
        {
            return GetMajorServerVersionNumber(con) >= 12;
        }

        public static bool IsMaxSQL2014(DbConnection con)
        {
            return GetMajorServerVersionNumber(con) <= 12;
        }

        public static bool IsMinSQL2016(DbConnection con)
        {
            // The threshold 13 is the major version of SQL Server 2016, so 2016 satisfies this
            // check.
            return GetMajorServerVersionNumber(con) >= 13;
        }

        public static bool IsMinSQL2019(DbConnection con)
        {
            return GetMajorServerVersionNumber(con) >= 15;
        }

        public static bool IsAzure(IDbConnector dbConnector)
        {
            var query = @"
SELECT  CASE
WHEN  SERVERPROPERTY('EngineEdition') > 4
     THEN  CAST(1 as BIT)
     ELSE  CAST(0 as BIT) END  AS IS_Azure;
";
            return dbConnector.ExecuteScalar<bool>(query);
        }

        public static int GetCompatibility(DbConnection con)
        {
            string sqlCommand = @"
SELECT compatibility_level
FROM sys.databases
WHERE name = DB_NAME();
";
            var command = con.CreateCommand();
            command.CommandText = sqlCommand;

            // If the query returns no row, ExecuteScalar gives null and Convert.ToInt32 turns that
            // into 0.
            return Convert.ToInt32(command.ExecuteScalar());
        }

        private static int GetMajorServerVersionNumber(DbConnection con)
        {
            int serverVersion = new Version(con.ServerVersion).Major;
            // E.g. ServerVersion "13.00.5026" with compatibility level 110 gives max(13, 11) = 13;
            // a level of 150 on the same server would give 15.
            int compatibility = GetCompatibility(con) / 10;

            return Math.Max(serverVersion, compatibility);
        }

        public static SqlServerVersion GetMajorServerVersion(DbConnection con)
        {
            int number = GetMajorServerVersionNumber(con);

            // Numbers outside 10 to 15 map to NichtUnterstützt; numbers inside are cast straight
            // to the enum, so 13 becomes the member whose value is 13.
            if (number < 10) return SqlServerVersion.NichtUnterstützt;
            if (number > 15) return SqlServerVersion.NichtUnterstützt;

            return (SqlServerVersion)number;
        }
    }
}
