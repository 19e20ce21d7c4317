/*
 * Repository for the order list that, after each update, can copy the ID of the first row into its
 * query's Id, so later selects are restricted to that row.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;
using System.Data;

namespace VELVORA.GEObüro.Auftragsliste
{
    public class AuftragslisteRepository : DataRowItemRepository<DAL.ListenItem, IListenItem>
	{
        public AuftragslisteRepository(IDbConnector connector, AuftragslisteQuery query)
            : base(connector, query)
        {
        }

		protected override void AfterUpdate()
		{
			base.AfterUpdate();
			// An empty table, or a query without IIdSupporting, leaves the query unchanged.
			if (HasRows())
			{
				var query = Query as IIdSupporting;
				if (query != null)
				{
					DataRow row = GetFirstRow();
					if (IsNewRow(row))
					{
						query.Id = GetRowId(row);
					}
				}
			}
		}

		private DataRow GetFirstRow()
		{
			return DataTable.Rows[0];
		}

		private bool HasRows()
		{
			return DataTable.Rows.Count > 0;
		}

		private object GetRowId(DataRow row)
		{
			return row["ID"];
		}

		private bool IsNewRow(DataRow row)
		{
			return !row.HasErrors && IsRowAdded(row);
		}

		/// <summary>
		/// Returns true for every row state other than Added.
		/// </summary>
		private bool IsRowAdded(DataRow row)
		{
			return row.RowState != DataRowState.Added;
		}
	}
}
