/*
 * Reads and writes named text values in table GBParameter, reporting database errors to the user
 * instead of throwing.
 */
using System.Data.OleDb;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Data
{
    public class ParameterRepository : IParameterRepository
    {
        private readonly IDbConnector connector;
        private readonly IUserCommunicator user;

        public ParameterRepository(IDbConnector connector, IUserCommunicator user)
        {
            this.user = user;
            this.connector = connector;
        }

        public string ReadStringParameter(string name, bool required)
        {
            try
            {
                using (OleDbCommand odbcCommand = connector.CreateCommand("Select Wert from GBParameter where name=?"))
                {
                    odbcCommand.Parameters.Add("", OleDbType.VarChar).Value = name;

                    // If no row matches, ExecuteScalar returns null, so null is returned here
                    // without a message.
                    return (string)odbcCommand.ExecuteScalar();
                }
            }
            catch (System.Exception ex)
            {
                // Any failure also ends in null; only required parameters show an error to the
                // user.
                if (required)
                {
                    this.user.Error("Konfiguration", $"kann Parameter {name} nicht lesen: {ex.Message}");
                }
                return null;
            }
        }

        public void WriteStringParameter(string name, string val)
        {
            try
            {
                using (OleDbCommand odbcCommand = connector.CreateCommand("Update GBParameter set wert=? where name=?"))
                {
                    odbcCommand.Parameters.Add(connector.CreateParameter(val));
                    odbcCommand.Parameters.Add(connector.CreateParameter(name));
                    // If the update changes any number of rows other than one, the same command is
                    // reused for an insert. The insert lists wert before name, so the two
                    // positional parameters already added still line up.
                    if (odbcCommand.ExecuteNonQuery() != 1)
                    {
                        odbcCommand.CommandText = "Insert into GBParameter (wert,name) values (?,?)";
                        odbcCommand.ExecuteNonQuery();
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Write errors are reported whatever the parameter.
                this.user.Error("Konfiguration", $"kann Parameter {name} nicht schreiben: {ex.Message}");
            }
        }
    }
}
