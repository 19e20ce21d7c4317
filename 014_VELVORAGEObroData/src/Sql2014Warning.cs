/*
 * Warns a user once per day while the database runs on SQL Server 2014 or older. The date of the
 * last warning is stored per user in GBBenutzer.
 */
using System;
using System.ComponentModel;
using System.Data.OleDb;

using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts;

namespace VELVORA.GEObüro.Data
{
    public class Sql2014Warning
    {
        private readonly IDbConnector connector;
        private readonly Lazy<IUserCommunicator> userCommunicator;
        private readonly IGEObüroParameter parameter;

        public Sql2014Warning(IDbConnector connector, Lazy<IUserCommunicator> userCommunicator, IGEObüroParameter parameter)
        {
            this.userCommunicator = userCommunicator;
            this.parameter = parameter;
            this.connector = connector;
        }

        /// <summary>
        /// The stored date is written only after the warning is shown. A failed or skipped display
        /// therefore leaves the next check due.
        /// </summary>
        public void Verify()
        {
            var connection = connector.Connection;
            if (ConnectionVerifier.IsMaxSQL2014(connection))
            {
                var userWarningDate = GetLastWarningDateFromUser();
                if (!ExistWarningDate(userWarningDate) || IsLastWarningOlderToday(userWarningDate))
                {
                    ShowWarning(connection);
                    UpdateWarningDateForUser();
                }
            }
        }

        private bool ExistWarningDate(DateTime? date)
        {
            return date != null;
        }

        /// <summary>
        /// The stored value includes a time of day. A warning from earlier today is not before
        /// today's midnight, so it is not repeated until the next day.
        /// </summary>
        private bool IsLastWarningOlderToday(DateTime? date)
        {
            var dateTest = date;
            var today = DateTime.Today;
            return dateTest is not null && dateTest < today;
        }

        private DateTime? GetLastWarningDateFromUser()
        {
            var statement = $"SELECT _Sql2014Warnung FROM GBBenutzer WHERE ID={parameter.UserID}";
            // Returns null when the user row has no date stored yet, which makes Verify show the
            // warning.
            return connector.ExecuteScalar<DateTime?>(statement);
        }

        private void ShowWarning(OleDbConnection connection)
        {
            var version = ConnectionVerifier.GetMajorServerVersion(connection);
            var versionString = TypeDescriptor.GetConverter(version).ConvertToString(version);

            var message = "Sie nutzen momentan einen SQL-Server der Version " + versionString + @"
GEObüro wird ab der kommenden Version 5.7.0.0 diese Version des SQL-Servers nicht mehr unterstützen.
Somit ist diese GEObüro-Version die letzte Version, die diesen SQL-Server noch unterstützt.
Idealerweise nutzen Sie für GEObüro einen SQL-Server der Version 2019.";
            // The Lazy communicator is only created when a warning is actually shown.
            userCommunicator.Value.Warning("Update-Warnung", message);
        }

        private void UpdateWarningDateForUser()
        {
            // The timestamp is taken on the server and converted to Central European time. It is
            // later compared with the client's DateTime.Today.
            var statement = @"
UPDATE GBBenutzer
SET _Sql2014Warnung=CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')" + $@"
WHERE ID={parameter.UserID}
";
            connector.ExecuteNonQuery(statement);
        }
    }
}
