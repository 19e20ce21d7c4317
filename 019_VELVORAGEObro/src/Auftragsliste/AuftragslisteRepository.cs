/*
 * Wraps the Auftragsliste query in a data-row repository. After an update, it copies the first
 * row's ID column into the query, if the query accepts an ID.
 */
namespace VELVORA.GEObüro.Auftragsliste {
	using System.Data;
	using VELVORA.Core.Contracts.Data;
	using VELVORA.Core.Data;
	using VELVORA.GEObüro.Contracts.Data;
	using VELVORA.GEObüro.DAL;

	public class AuftragslisteRepository : DataRowItemRepository<AuftragslisteItem, IAuftragslisteItem> {

		public AuftragslisteRepository(IDbConnector connector, AuftragslisteQuery query) : base(connector, query) {
		}

		protected override void AfterUpdate() {
			base.AfterUpdate();
			if (HasRows()) {
				// Only queries that implement IIdSupporting receive the ID; for others, the update
				// leaves the query unchanged.
				if(Query is IIdSupporting query) {
					DataRow row = GetFirstRow();
					// The ID is copied only when the first row has no errors and its RowState is
					// anything except Added, for example Unchanged or Modified.
					if (IsNewRow(row)) {
						query.Id = GetRowId(row);
					}
				}
			}
		}

		private DataRow GetFirstRow() {
			return DataTable.Rows[0];
		}

		private bool HasRows() {
			return DataTable.Rows.Count > 0;
		}

		private object GetRowId(DataRow row) {
			return row["ID"];
		}

		private bool IsNewRow(DataRow row) {
			return !row.HasErrors && IsRowAdded(row);
		}

		private bool IsRowAdded(DataRow row) {
			return row.RowState != DataRowState.Added;
		}
	}

}
