/*
 * Resolves the AUFTRAGSDATEN placeholder to one column of the order's row in GBAuftragUserdaten,
 * named by the first parameter. If the column name starts with '#' and the value read is an int,
 * the value is treated as a foreign key. It is then replaced by the Name of the referenced row,
 * looked up on the same open connection.
 */
using System;
using System.Data.OleDb;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Data.Kommandos
{
	public class AuftragsDaten : Kommando
	{
		private readonly IDbConnector connector;

		public AuftragsDaten(IDbConnector connector) : base("AUFTRAGSDATEN")
		{
			this.connector = connector;
		}

		public override string GetWerte()
		{
			string result = base.GetWerte();

			if(this.Parameter.Length > 0)
			{
				string column = Parameter[0];
				// The column name is bracket-quoted with ']' doubled, so names containing spaces
				// or '#' still form a valid identifier.
				string command = $@"
select [{column.Replace("]", "]]")}]
from GBAuftragUserdaten 
where _#Auftrag={AuftragsID}";

				using(OleDbConnection con = connector.CreateConnection())
				{
					object value;
					using(OleDbCommand cmd = connector.CreateCommand(command, con))
					{
						value = cmd.ExecuteScalar();
					}

					// The value type is checked as well, so a '#' column holding null or DBNull is
					// written unchanged.
					if (IsFremdschlüsselSpalte(column, value))
					{
						value = GetNameFromFremdTabelle(column, con, (int)value);
					}

					result += value != null ? value.ToString() : null;
				}
			}
			return result;
		}

		private string GetNameFromFremdTabelle(string colname, OleDbConnection connection, int id)
		{
			// The table is derived from the column name. Example: '#Kunde#2' drops the leading '#'
			// to give 'Kunde#2', is cut at the next '#' to give 'Kunde', and the query reads table
			// GBKunde.
			string tableName = colname.Substring(1);
			int firstSharp = tableName.IndexOf("#");
			if(firstSharp > 0)
			{
				tableName = tableName.Substring(0, firstSharp);
			}

			string command = $@"
SELECT Name
FROM [GB{tableName.Replace("]", "]]")}]
WHERE ID={id};";

			using (OleDbCommand cmd = connector.CreateCommand(command, connection))
			{
				return cmd.ExecuteScalar().ToString();
			}
		}

		private bool IsFremdschlüsselSpalte(string colname, object columnValue)
		{
			return columnValue is int && colname.StartsWith("#");
		}
	}
}
