/*
 * Reads and writes named string settings in the GBParameter table. Failures are reported through
 * the user communicator instead of being thrown.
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
				using (var com = connector.CreateCommand("Select Wert from GBParameter where name=?"))
				{
					com.Parameters.Add("", OleDbType.VarChar).Value = name;
					// A missing row gives null. A database NULL value makes the string cast fail,
					// and the catch below also returns null for that.
					return (string)com.ExecuteScalar();
				}
			}
			catch (System.Exception ex)
			{
				// The error is shown only for required parameters, and the result is null in both
				// cases.
				if (required)
				{
					user.Error("Konfiguration", $"kann Parameter {name} nicht lesen: {ex.Message}");
				}
				return null;
			}
		}

		public void WriteStringParameter(string name, string val)
		{
			try
			{
				using (var com = connector.CreateCommand("Update GBParameter set wert=? where name=?"))
				{
					com.Parameters.Add(connector.CreateParameter(val));
					com.Parameters.Add(connector.CreateParameter(name));

					// Any count other than exactly one updated row, including zero for a new name,
					// triggers an insert. The insert lists (wert,name) in the same order as the
					// update's placeholders, so it reuses the two parameters already added.
					if (com.ExecuteNonQuery() != 1)
					{
						com.CommandText = "Insert into GBParameter (wert,name) values (?,?)";
						com.ExecuteNonQuery();
					}
				}
			}
			catch (System.Exception ex)
			{
				user.Error("Konfiguration", $"kann Parameter {name} nicht schreiben: {ex.Message}");
			}
		}
	}
}
