/*
 * Resolves the ADRESSE placeholder for one order. It loads the addresses linked to the order,
 * either directly through GBAuftragAdresse or through one of the order's Gemarkungen, keeps only
 * one address type, and renders each row with a caller-given format. GetWerte builds and runs the
 * query. AddColumnsToTable copies the reader's schema into an empty DataTable. FillTable then
 * turns each reader row into a DataRow of that table and appends its formatted text. AuftragsID
 * and Parameter must be set before GetWerte is called.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Text;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Data.Kommandos
{
	public class Adresse : Kommando
	{
		private readonly IDbConnector connector;

		public Adresse(IDbConnector connector) : base("ADRESSE")
		{
			this.connector = connector;
		}

		public override string GetWerte()
		{
			StringBuilder builder = new StringBuilder(base.GetWerte());
			// GetWerte needs two parameters, the address type short name and the format. With
			// fewer, only the empty base value is returned.
			if(Parameter.Length > 1)
			{
				string adresstypKurzname = Parameter[0];
				string format = Parameter[1];
				string command = @"
select GBAdresse.*
from GBAdresse
join (
	select #Adresse, #Adresstyp
	from GBAuftragAdresse
	where #Auftrag={0}

	union

	select GBLinkGemarkungAdresse.#Adresse, #Adresstyp
	from GBAuftraggemarkung
	join GBLinkGemarkungAdresse on GBLinkGemarkungAdresse.#Gemarkung=GBAuftraggemarkung.#Gemarkung
	where #Auftrag={0}
)t on t.#Adresse=GBAdresse.ID
join GBAdresstyp on t.#Adresstyp=GBAdresstyp.ID
where GBAdresstyp.Kurzname='{1}'
";
				// Doubling single quotes keeps a short name such as a'b inside the quoted literal.
				// AuftragsID is an int and is inserted as is.
				command = string.Format(command, AuftragsID, adresstypKurzname?.Replace("'", "''"));
				using(OleDbConnection con = connector.CreateConnection())
				using(OleDbCommand cmd = connector.CreateCommand(command, con))
				using(OleDbDataReader reader = cmd.ExecuteReader())
				{
					DataTable schemaTable = reader.GetSchemaTable();

					DataTable dataTable = new DataTable();

					if (schemaTable != null)
					{
						AddColumnsToTable(schemaTable, dataTable);

						// The DataTable only supplies a typed row shape for the formatter. NewRow
						// creates rows but does not add them to the table.
						FillTable(builder, format, reader, dataTable);
					}
				}
			}
			return builder.ToString();
		}

		private void FillTable(StringBuilder builder, string format, OleDbDataReader reader, DataTable dataTable)
		{
			bool isFist = true;
			while (reader.Read())
			{
				// Rows are separated by a literal backslash-n, the escaped newline the report
				// writer also produces, so one cell can hold several addresses.
				if(!isFist)
					builder.Append("\\n");
				isFist = false;
				DataRow dataRow = dataTable.NewRow();

				for (int i = 0; i < reader.FieldCount; i++)
				{
					dataRow[i] = reader.GetValue(i);
				}
				builder.Append(RTF.Symbols.Adresse.AdresseFormat(dataRow, format));
			}
		}

		private static void AddColumnsToTable(DataTable schemaTable, DataTable dataTable)
		{
			for (int i = 0; i < schemaTable.Rows.Count; i++)
			{
				DataRow dataRow = schemaTable.Rows[i];
				DataColumn column = new DataColumn((string)dataRow["ColumnName"], (Type)dataRow["DataType"]);
				dataTable.Columns.Add(column);
			}
		}
	}
}
