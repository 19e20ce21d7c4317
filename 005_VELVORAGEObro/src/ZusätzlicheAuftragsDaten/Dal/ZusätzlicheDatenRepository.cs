/*
 * Loads the column description of one table into a DataTable and writes user edits back as schema
 * statements. It also stores a row order in GBParameter under the key tableName plus "Sortierung".
 * After loading, it unlocks columns, sets null rules, and switches decimal points to commas in
 * money/real/float defaults under comma cultures. It then reorders the rows by the stored order
 * and sets defaults for new rows. Saving handles each changed row in its own transaction and
 * collects the failures into one AggregateException.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;

namespace VELVORA.GEObüro.ZusätzlicheAuftragsDaten.Dal
{
	public class ZusätzlicheDatenRepository : DataTableRepository
	{
		private string tableName;
		private DatentypConverter datentypConverter = new DatentypConverter();
		private string standardwertFieldName = "Standardwert";
		private string datentypFieldName = "Datentyp";
		private string nameFieldName = "Name";

		public ZusätzlicheDatenRepository(IDbConnector connector, ZusätzlichedatenQuery query, string tableName)
		: base(connector, query)
		{
			this.tableName = tableName;
		}
		public void SetNewUserdatenOrder()
		{
			var items = GetItems();

			SetNewUserdatenOrder(items);
		}

		/// <summary>
		/// An empty table writes nothing, so any previously stored order stays in place.
		/// </summary>
		private void SetNewUserdatenOrder(IEnumerable<ZusätzlicheDatenItem> items)
		{
			if(items.Count() == 0)
			{
				return;
			}

			var wert = AddSeparator(items);
			var query = GetInsertUpdateParameterQuery(wert);

			Execute(query);
		}
		private void Execute(string query)
		{
			if (string.IsNullOrEmpty(query))
			{
				return;
			}

			connector.ExecuteNonQuery(query);
		}
		/// <summary>
		/// For example, rows named "Bau jahr" and "Preis" give "Bau_jahr,Preis", using the item's
		/// normalized Name.
		/// </summary>
		private string AddSeparator(IEnumerable<ZusätzlicheDatenItem> items)
		{
			string[] result = items.Select(i => i.Name).ToArray();

			return string.Join(",", result);
		}
		private IEnumerable<ZusätzlicheDatenItem> GetItems()
		{
			return dataTable.Rows.Cast<DataRow>().ToList().Select(row => CreateItem(row));
		}
		private static string EscapeSqlString(string value)
		{
			return value?.Replace("'", "''");
		}
		/// <summary>
		/// This is an upsert keyed by name. For table "Auftrag", the key "AuftragSortierung" has
		/// its Wert replaced if it exists; otherwise a new row is inserted.
		/// </summary>
		private string GetInsertUpdateParameterQuery(string wert)
		{
			var query = @"/* ZusätzlichedatenRepository->GetInsertUpdateParameterQuery */
MERGE INTO GBParameter AS target
USING (SELECT '" + EscapeSqlString(tableName) + @"Sortierung' AS Name, '" + EscapeSqlString(wert) + @"' AS Wert) AS source
ON target.Name = source.Name
WHEN MATCHED THEN
    UPDATE SET Wert = source.Wert
WHEN NOT MATCHED THEN
    INSERT (Name, Wert) VALUES (source.Name, source.Wert);";

			return query;
		}

		/// <summary>
		/// A failing row rolls back only its own transaction, and the loop carries on. Since
		/// AcceptChanges is not reached for that row, it keeps its changed state and is attempted
		/// again on the next call.
		/// </summary>
		public void AddOrRemoveColumnsFromTable()
		{
			var rowList = GetRowListToSave();
			var errors = new List<Exception>();

			foreach (var row in rowList)
			{
				try
				{
					connector.BeginTransaction();
					AddOrRemoveColumn(row);
					connector.CommitTransaction();
				}
				catch(Exception ex)
				{
					connector.RollbackTransaction();
					errors.Add(ex);
				}
			}

			if (errors.Count > 0)
			{
				throw new AggregateException(errors);
			}
		}
		private void AddOrRemoveColumn(DataRow row)
		{
			var item = CreateItem(row);

			var statementGenerator = CreateStatementGenerator(item);

			// A row counts as moved when it is marked Added but its column already exists in the
			// table. Such a row only gets a default-value check instead of an add, alter or drop.
			if (WasRowPositionMoved(row, item))
			{
				UpdateStandardwert(row, item, statementGenerator);
			}
			else
			{
				HandleColumnModification(row, statementGenerator);
			}

			// Marks the row as saved so later calls no longer pick it up as changed.
			row.AcceptChanges();
		}

		private StatementGenerator CreateStatementGenerator(ZusätzlicheDatenItem item)
		{
			return new StatementGenerator(item, datentypConverter);
		}
		private bool WasRowPositionMoved(DataRow row, ZusätzlicheDatenItem item)
		{
			return row.RowState == DataRowState.Added && ExistsColumn(item.Name);
		}
		private List<DataRow> GetRowListToSave()
		{
			return dataTable.Rows.Cast<DataRow>().Where(row => row.RowState != DataRowState.Unchanged).ToList();
		}
		private void HandleColumnModification(DataRow row, StatementGenerator statementGenerator)
		{
			var query = statementGenerator.GetAddAlterOrDelete(tableName);

			Execute(query);
		}
		private void UpdateStandardwert(DataRow row, ZusätzlicheDatenItem item, StatementGenerator statementGenerator)
		{
			if (HasStandardwertChanged(row, item))
			{
				UpdateRow(statementGenerator);
			}
		}
		private void UpdateRow(StatementGenerator statementGenerator)
		{
			var query = statementGenerator.CreateAlterColumnQuery(tableName);

			Execute(query);
		}
		private bool HasStandardwertChanged(DataRow row, ZusätzlicheDatenItem item)
		{
			const DataRowVersion dv = DataRowVersion.Original;

			if (!row.HasVersion(dv))
			{
				return false;
			}

			return !(item.Standardwert == row["Standardwert", dv]);
		}
		private ZusätzlicheDatenItem CreateItem(DataRow row)
		{
			return new ZusätzlicheDatenItem(row, datentypConverter);
		}
		/// <summary>
		/// The lookup uses the item's underscore form of the name. That matches the real column
		/// name, because the select shows underscores as spaces.
		/// </summary>
		public bool ExistsColumn(string columnName)
		{
			var query = @" /* ZusätzlichedatenRepository->IsColumnExists */
SELECT column_name
FROM information_schema.columns
WHERE table_name='" + EscapeSqlString(tableName) + @"' AND column_name = '" + EscapeSqlString(columnName) + @"';";

			return connector.ExecuteScalar<string>(query) != null;
		}
		private string GetSortOrder()
		{
			var query = @"/* ZusätzlichedatenRepository->GetSortOrder */
SELECT Wert
FROM GBParameter
WHERE Name = '" + EscapeSqlString(tableName) + @"Sortierung';";

			return connector.ExecuteScalar<string>(query);
		}

		/// <summary>
		/// Columns are unlocked before the decimal step writes Standardwert. Default values are set
		/// last, so they apply only to rows added by the user afterwards.
		/// </summary>
		protected override void OnLoaded()
		{
			base.OnLoaded();

			SetAllColumnsNotReadOnly();
			SetupColumnsRules();
			AdjustDecimalSeparator();
			SetRowsBySortOrder();
			SetDefaultValues();
		}
		/// <summary>
		/// New rows default to nullable and to IsFromDB false. Loaded rows carry IsFromDB 1 from
		/// the query, which separates the two.
		/// </summary>
		private void SetDefaultValues()
		{
			var isNullableCol = base.dataTable.Columns["IsNullable"];

			isNullableCol.DefaultValue = true;
			isNullableCol.AllowDBNull = false;

			var isFromDBCol = base.dataTable.Columns["IsFromDB"];

			isFromDBCol.DefaultValue = false;
			isFromDBCol.AllowDBNull = true;
		}
		private void SetRowsBySortOrder()
		{
			string sortorder = GetSortOrder();

			if (IsSortOrderEmpty(sortorder))
			{
				return;
			}

			string[] result = sortorder.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

			if (result == null)
			{
				return;
			}

			if (result.Length == 0)
			{
				return;
			}

			// Names not in the stored order get index -1 and sort before the listed ones. OrderBy
			// is stable, so those rows keep their original relative order, e.g. order "B,A" over
			// rows A, C, B gives C, B, A.
			var sortedRows = SortRowsBySortorder(result);

			if(sortedRows == null)
			{
				return;
			}

			if (sortedRows.Count() == 0)
			{
				return;
			}

			// The sorted sequence is evaluated lazily over dataTable. It must be copied before
			// Clear, or the source rows would already be gone.
			DataTable sorted = sortedRows.CopyToDataTable<DataRow>();

			ClearDatabase();

			SetSortedRows(sorted);
		}
		private void AdjustDecimalSeparator()
		{
			if (GetNumberDecimalSeparator() == ",")
			{
				ChangeDecimalSeparator();
			}
		}
		private string GetNumberDecimalSeparator()
		{
			return CultureInfo.CurrentUICulture.NumberFormat.NumberDecimalSeparator;
		}
		private void ChangeDecimalSeparator()
		{
			foreach (DataRow row in dataTable.Rows)
			{
				var datentyp = GetDatentyp(row);

				var standardWert = GetStandardwert(row);

				// Datentyp was lower-cased, so "Money" matches too. An empty default (DBNull)
				// yields an empty string and is left alone.
				if (datentyp == "money" || datentyp == "real" || datentyp == "float")
				{
					TryReplaceDecimalSeparator(row, standardWert);
				}
			}
		}
		private void TryReplaceDecimalSeparator(DataRow row, string standardwert)
		{
			if (CanReplaceDecimalSeparator(standardwert))
			{
				ReplaceDecimalSeparator(row, standardwert);
			}
		}
		private string GetStandardwert(DataRow row)
		{
			return row[standardwertFieldName]?.ToString();
		}
		private string GetDatentyp(DataRow row)
		{
			return row[datentypFieldName]?.ToString()?.ToLowerInvariant();
		}
		private bool CanReplaceDecimalSeparator(string value)
		{
			return value.Contains(".");
		}
		private void ReplaceDecimalSeparator(DataRow row, string value)
		{
			row[standardwertFieldName] = value.Replace(".", ",");
			// Accepting the change keeps this display conversion from counting as a user edit.
			// AddOrRemoveColumnsFromTable therefore does not save it.
			row.AcceptChanges();
		}
		private bool IsSortOrderEmpty(string sortOrder)
		{
			return string.IsNullOrEmpty(sortOrder);
		}
		private void SetSortedRows(DataTable sorted)
		{
			foreach (DataRow row in sorted.Rows)
			{
				dataTable.ImportRow(row);
			}
		}
		private void SetAllColumnsNotReadOnly()
		{
			foreach (var col in dataTable.Columns)
			{
				((DataColumn)col).ReadOnly = false;
			}
		}
		private void ClearDatabase()
		{
			dataTable.Clear();
		}
		private OrderedEnumerableRowCollection<DataRow> SortRowsBySortorder(string[] sortOrder)
		{
			return dataTable.AsEnumerable().OrderBy(row =>
			{
				var normalized = GetNormalizedName(row);

				return Array.IndexOf(sortOrder, normalized);
			});
		}
		/// <summary>
		/// Uses the same normalization as the item's Name, so rows match the names stored in the
		/// sort order.
		/// </summary>
		private string GetNormalizedName(DataRow row)
		{
			string name = row[nameFieldName]?.ToString();

			if (string.IsNullOrWhiteSpace(name))
			{
				return string.Empty;
			}

			return name.Trim().Replace(" ", "_");
		}
		private void SetupColumnsRules()
		{
			dataTable.Columns[nameFieldName].AllowDBNull = false;
			dataTable.Columns[datentypFieldName].AllowDBNull = false;
			dataTable.Columns["IsNullable"].AllowDBNull = false;
		}
	}
}
