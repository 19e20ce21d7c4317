/*
 * SQL migration step whose statements contain a {0} placeholder that is filled with GBrechnung's
 * column list. ProcessMigration reads the columns first and then lets the base run the statements
 * through GetStatement, which inserts the list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using VELVORA.Core.Data.QueryExtensions;
using VELVORA.GEObüro.Data.OleDb;

namespace VELVORA.GEObüro.Data
{
	internal class GBRechnungsTriggerItem : SQLMigrationItem
	{
		private readonly List<string> ignoreList;
		private string parameter;
		private readonly bool generateSelectParameter;

		public GBRechnungsTriggerItem(Guid guid, string name, string[] sqlStmts, bool generateSelectParameter)
			:base(guid, name, sqlStmts)
		{
			this.generateSelectParameter = generateSelectParameter;
			ignoreList = new List<string>(["ID", "#Firma", "_Nummer", "Nummer", "Name"]);
		}

		protected override void ProcessMigration()
		{
			parameter = GetColumnNames();
			base.ProcessMigration();
		}

		private string GetColumnNames()
		{
			// ID=-1 fetches no rows, only the column schema.
			const string sql = "SELECT * FROM GBrechnung WHERE ID=-1";
			using DataTable table = GBDB.Instance.CreateTableAndFill(sql);

			StringBuilder sb = new StringBuilder();
			// For example, columns ID, Datum and Betrag give "Datum,Betrag", or "Datum =
			// inserted.Datum,Betrag = inserted.Betrag".
			string formatStr = generateSelectParameter ? "{0}," : "{0} = inserted.{0},";

			foreach (DataColumn column in table.Columns)
			{
				if (ignoreList.Contains(column.ColumnName)) continue;
				sb.Append(string.Format(formatStr, column.ColumnName));
			}

			// Drops the trailing comma. If every column were ignored, Length would go to -1 and
			// throw.
			sb.Length--;

			return sb.ToString();
		}

		protected override string GetStatement(string stmt)
		{
			stmt = base.GetStatement(stmt);
			// Any other braces in the statement must be doubled, or string.Format throws.
			stmt = string.Format(stmt, parameter);
			return stmt;
		}
	}
}
