/*
 * Keeps the assignment of Mitarbeitergruppen to one Auftragsart in an editable table and saves
 * changes through an OleDb adapter. After loading, each group without a row gets a placeholder row
 * whose null #Auftragsart means not assigned, so the table lists all groups. On save, only rows
 * that became assigned or lost their assignment are written, and a cleared assignment is sent as a
 * direct delete.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Linq;

namespace VELVORA.GEObüro.Auftragsarten.Models
{
	public class AuftragsartMitarbeitergruppeRepository : DataRowItemRepository<AuftragsartAbrechnenAlsMitarbeitergruppe, IAuftragsartAbrechnenAlsMitarbeitergruppe>
	{
		public AuftragsartMitarbeitergruppeRepository(IDbConnector connector, AuftragsartMitarbeitergruppeQuery query) : base(connector, query)
		{
		}

		protected override void OnLoaded()
		{
			base.OnLoaded();
			dataTable.Columns["#Auftragsart"].AllowDBNull = true;
			dataTable.Columns["DefaultAuftragsartId"].AllowDBNull = false;
			// NewRow fills this column with the query's Auftragsart id.
			dataTable.Columns["DefaultAuftragsartId"].DefaultValue = ((AuftragsartMitarbeitergruppeQuery)query).AuftragsartId;
			AddMissingMitarbeitergruppen();
		}

		protected override bool IsRowChanged(DataRow row)
		{
			return IsNewEntry(row) || IsDeletedEntry(row);
		}

		private bool IsNewEntry(DataRow row)
		{
			// A placeholder has no original version, so it counts as new only once an int is put
			// into #Auftragsart.
			return row["#Auftragsart"] is int && !row.HasVersion(DataRowVersion.Original);
		}

		private bool IsDeletedEntry(DataRow row)
		{
			if (row.HasVersion(DataRowVersion.Original))
			{
				var newValue = row["#Auftragsart"] as int?;
				var originalValue = row["#Auftragsart", DataRowVersion.Original] as int?;
				// Compared as nullable ints, so going from 5 to null is a change, while null to
				// null is not.
				return newValue != originalValue;
			}
			return false;
		}

		private void AddMissingMitarbeitergruppen()
		{
			// Example: groups 1, 2 and 3 exist and only 1 was loaded, so rows for 2 and 3 are
			// added with #Auftragsart null.
			var zugeordneteMitarbeitergruppen = dataTable.Select().Select(o => (int)o["#Mitarbeitergruppe"]);
			var mitarbeitergruppen = GetMitarbeitergruppenIds().ToList();
			mitarbeitergruppen.RemoveAll((o) => zugeordneteMitarbeitergruppen.Contains(o));
			foreach (var mitarbeitergruppe in mitarbeitergruppen)
			{
				var row = dataTable.NewRow();
				row["#Mitarbeitergruppe"] = mitarbeitergruppe;
				dataTable.Rows.Add(row);
			}
		}

		protected override void OnAdapterCreated(OleDbDataAdapter adapter)
		{
			base.OnAdapterCreated(adapter);
			adapter.RowUpdating += Adapter_RowUpdating;
		}

		private void Adapter_RowUpdating(object sender, OleDbRowUpdatingEventArgs e)
		{
			if (IsNewEntry(e.Row) || IsDeletedEntry(e.Row))
			{
				// A cleared assignment is deleted by its original Auftragsart and its group. The
				// adapter then skips the row, and AcceptChanges marks the row unchanged.
				if (e.Row["#Auftragsart"] == DBNull.Value)
				{
					connector.ExecuteNonQuery($"Delete from GBAuftragsartMitarbeitergruppe where #Auftragsart = {e.Row["#Auftragsart", DataRowVersion.Original]} and #Mitarbeitergruppe = {e.Row["#Mitarbeitergruppe"]}");
					e.Status = UpdateStatus.SkipCurrentRow;
					e.Row.AcceptChanges();
				}
			}
			else
			{
				// Untouched placeholders and other unchanged rows are never written.
				e.Status = UpdateStatus.SkipCurrentRow;
				e.Row.AcceptChanges();
			}
		}

		private int[] GetMitarbeitergruppenIds()
		{
			var query = "select ID from GBMitarbeitergruppe";
			var dataTable = new DataTable();
			using (var adapter = connector.CreateDataAdapter(query))
			{
				adapter.Fill(dataTable);
			}
			return dataTable.Select().Select(o => (int)o["ID"]).ToArray();
		}

        public List<int> GetMitarbeitergruppenFromAuftrag(int auftragsId)
        {
            // OleDb binds ? by position, so the parameter name below does not matter.
            var query = @"
select #Mitarbeitergruppe
from GBAuftrag
join GBAuftragsartMitarbeitergruppe on GBAuftragsartMitarbeitergruppe.#Auftragsart = GBAuftrag.#Auftragsart
where GBAuftrag.ID = ?
			";

            var result = new List<int>();
            using (var command = connector.CreateCommand(query))
            {
                command.Parameters.AddWithValue("@auftragsId", auftragsId);
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        result.Add((int)reader[0]);
                    }
                    return result;
                }
            }
        }
	}
}
