/*
 * Provides the column names of a table and the sort-order parameter stored in GBParameter for a
 * given name. The column names are read at construction, or again through SetTableColumns, from
 * the schema that a query filtered on foreign key -1 returns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Data
{
	public class ZusätzlicheDatenParameterRepository
	{
		private readonly IDbConnector dbConnector;

		private IEnumerable<string> tableColumns { get; set; }

		public IEnumerable<string> TableColumns
		{
			get { return tableColumns; }
		}
		public ZusätzlicheDatenParameterRepository(IDbConnector dbConnector, string name, string fkColumnName) 
		{
			this.dbConnector = dbConnector;

			SetTableColumns(name, fkColumnName);
		}
		public void SetTableColumns(string name, string fkColumnName)
		{
			tableColumns = GetTableColumnsOf(name, fkColumnName);
		}
		public string GetSpaltenNamen(string name)
		{
			// Reads Wert of the parameter named 'GB' + name + 'Sortierung', with quotes in name
			// doubled. Example: name 'Auftrag' looks up 'GBAuftragSortierung'. The value is
			// trimmed.
			return dbConnector.ExecuteScalar<string>($@"
select Wert
from GBParameter
where Name='GB{name?.Replace("'", "''")}Sortierung'")?.Trim();
		}
		private IEnumerable<string> GetTableColumnsOf(string tableName, string fkColumnName)
		{
			// Filtering the foreign key on -1 still fills the column schema even when no row has
			// that key.
			string select = @"
SELECT *
FROM " + tableName + @"
WHERE " + fkColumnName + " = -1;";

			using (DataTable tableStruct = new DataTable())
			{
				using (OleDbDataAdapter dataAdapter = dbConnector.CreateDataAdapter(select))
				{
					dataAdapter.Fill(tableStruct);
					// This assigns tableColumns directly as well, so SetTableColumns then stores
					// the same sequence again.
					tableColumns = tableStruct.Columns.Cast<DataColumn>().Select(col => col.ColumnName);
					return tableColumns;
				}
			}
		}
	}
}
