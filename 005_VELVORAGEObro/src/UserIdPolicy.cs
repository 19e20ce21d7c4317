/*
 * Reacts to user changes on the shared parameter object by refreshing per-session data in it. On
 * each UserIdChanged it first finds or registers this computer in GBComputer, then runs the
 * rights-refresh callback. After that it loads the new user's employee record and the IDs of that
 * employee's department. Finally it turns help debugging on only for user 0. Each database step
 * gets a new connector from Connector.
 */
using System;
using System.Data.OleDb;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Data;
using VELVORA.GEObüro.Contracts;

namespace VELVORA.GEObüro
{
    public class UserIdPolicy
    {
        private readonly IGEObüroParameter parameter;
        private IDbConnector connector;
        private readonly Func<IDbConnector> lConnector;

        /// <summary>
        /// Every read disposes the connector from the previous read and creates a new one from the
        /// factory. Each query's using block ends before the next read, so a disposed connector is
        /// never used again.
        /// </summary>
        private IDbConnector Connector
        {
            get
            {
                (connector as IDisposable)?.Dispose();
                connector = lConnector();
                return connector;
            }
        }

        public UserIdPolicy(IGEObüroParameter parameter, Func<IDbConnector> connector, Action RefreshRechte)
        {
            lConnector = connector;
            this.parameter = parameter;
            parameter.UserIdChanged += (sender, e) =>
            {
                SetComputerId();
                RefreshRechte?.Invoke();
                InitMitarbeiterdaten();
                VELVORA.Core.Forms.Initializer.HelpInitializer.HelpDebug = this.parameter.UserID == 0;
            };
        }

        private void SetComputerId()
        {
            string clientName = new SystemInfo().GetClientName();
            using (OleDbCommand command = Connector.CreateCommand("select ID from GBComputer where Name=?"))
            {
                command.Parameters.AddWithValue("Name", clientName);
                // A missing row yields 0, which starts the registration below.
                parameter.ComputerID = ToId(command.ExecuteScalar());
            }
            if (parameter.ComputerID < 1)
            {
                // Inserts the client name and reads the new identity, taking Scope_Identity and
                // falling back to @@IDENTITY when that is null.
                using (OleDbCommand command = Connector.CreateCommand("\r\ninsert into GBComputer (Name)\r\nvalues(?);\r\n\r\nselect coalesce(Scope_Identity(),@@IDENTITY);\r\n"))
                {
                    command.Parameters.AddWithValue("Name", clientName);
                    parameter.ComputerID = ToId(command.ExecuteScalar());
                }
            }
        }

        /// <summary>
        /// Maps null and DBNull to 0. Convert.ToInt32 also accepts the decimal value that an
        /// identity query returns.
        /// </summary>
        private static int ToId(object value)
        {
            if (value == null || value is DBNull)
                return 0;
            return Convert.ToInt32(value);
        }

        private void InitMitarbeiterdaten()
        {
            // Placeholder values, so that no data from the previous user remains when no matching
            // employee is found.
            parameter.MitarbeiterID = -1;
            parameter.MitarbeiterName = string.Empty;
            parameter.MitarbeiterFirma = -1;
            int? abteilung = ReadMitarbeiterdaten();
            if (abteilung.HasValue)
            {
                ReadAbteilung(abteilung);
            }
        }

        private int? ReadMitarbeiterdaten()
        {
            int? abteilung = null;
            string sql = "\r\nSelect ID, Name, #Firma, #Abteilung\r\nfrom GBMitarbeiter\r\nwhere\r\n\t(gesperrt is null or gesperrt> CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time'))\r\nand ";
            // User 0 maps to the employee with the lowest ID; any other user maps to the employee
            // whose #Benutzer matches. The condition above keeps only employees with no block
            // date, or with a block date after the current Central European time.
            sql += parameter.UserID == 0 ? "ID=(select min(ID) from GBMitarbeiter)" : string.Format("#Benutzer={0}", parameter.UserID);
            using (OleDbCommand command = Connector.CreateCommand(sql))
            {
                using (OleDbDataReader reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        if (!reader.IsDBNull(0))
                        {
                            parameter.MitarbeiterID = reader.GetInt32(0);
                        }
                        // GetValue followed by ToString turns a DBNull name into an empty string.
                        parameter.MitarbeiterName = reader.GetValue(1).ToString();
                        if (!reader.IsDBNull(2))
                        {
                            parameter.MitarbeiterFirma = reader.GetInt32(2);
                        }
                        if (!reader.IsDBNull(3))
                        {
                            abteilung = reader.GetInt32(3);
                        }
                    }
                    // Returns null when no row was found or the department column is empty, and in
                    // that case ReadAbteilung is skipped.
                    return abteilung;
                }
            }
        }

        private void ReadAbteilung(int? abteilung)
        {
            string sql = "select ID from GBMitarbeiter where #Abteilung=" + abteilung.ToString();
            parameter.AbteilungsMitarbeiter = string.Empty;
            using (OleDbCommand command = Connector.CreateCommand(sql))
            {
                using (OleDbDataReader reader = command.ExecuteReader())
                {
                    // Joins the IDs of all employees in the department, including the current one,
                    // into a comma list: IDs 3, 7 and 12 give "3,7,12".
                    while (reader.Read())
                    {
                        if (parameter.AbteilungsMitarbeiter.Length > 0)
                        {
                            parameter.AbteilungsMitarbeiter += ",";
                        }
                        parameter.AbteilungsMitarbeiter += reader.GetInt32(0).ToString();
                    }
                }
            }
        }
    }
}
