/*
 * Loads search results as data-row items through the search query. After each load it finds the
 * one row with a non-negative RowNumber, which holds the largest per-table hit count. It uses that
 * count to set a flag for whether the result limit was reached, then removes the row so only real
 * hits remain. The flag raises a property-changed notification only when its value actually
 * changes.
 */
using System.Data;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Data.Extensions;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Data;

namespace VELVORA.GEObüro.Auskunft.DAL
{
    public class AuskunftRepository : DataRowItemRepository<AuskunftResultItem, IAuskunftResultItem>
    {
        private readonly AuskunftQuery auskunftQuery;
        private bool auskunftResultsExceededLimit;
        public bool AuskunftResultsExceededLimit
        {
            get => auskunftResultsExceededLimit;
            private set
            {
                if (auskunftResultsExceededLimit == value)
                    return;

                auskunftResultsExceededLimit = value;
                OnPropertyChanged(nameof(AuskunftResultsExceededLimit));
            }
        }

        public AuskunftRepository(
                IDbConnector connector,
                AuskunftQuery auskunftQuery,
                IAuftragFilter auftragFilter
            ) : base(connector, auskunftQuery)
        {
            this.auskunftQuery = auskunftQuery;
            LoadDefaultValues = false;
        }

        /// <summary>
        /// The flag must be set before the row is removed, because both steps look up that same
        /// row.
        /// </summary>
        protected override void OnLoaded()
        {
            SetAuskunftResultsExceededLimit();
            RemoveRowNumberRow();
            base.OnLoaded();
        }

        public void SetMaxResults(int maxResults)
        {
            auskunftQuery.MaxResults = maxResults;
        }

        private void SetAuskunftResultsExceededLimit()
        {
            AuskunftResultsExceededLimit = IsAuskunftResultsExceeded();
        }

        private DataRow GetRowNumberRow()
        {
            // Result rows carry a NULL RowNumber, which fails the comparison, so only the trailing
            // count row matches. Indexing [0] throws if no such row was loaded.
            return DataTable.Select("RowNumber >= 0")[0];
        }

        private void RemoveRowNumberRow()
        {
            var rowNumberRow = GetRowNumberRow();
            RemoveRowFromTable(rowNumberRow);
        }

        private void RemoveRowFromTable(DataRow rowNumberRow)
        {
            DataTable.Rows.Remove(rowNumberRow);
        }

        private bool IsAuskunftResultsExceeded()
        {
            // With a limit of 50, a count of 50 or more sets the flag and 49 clears it.
            return GetRowNumberRow().GetValue<int>(AuskunftSqlBuilder.columnNameRowNumber) >=
                   AuskunftSqlBuilder.SearchLimitPerContext;
        }

        public bool ExistsMultipleFirmen()
        {
            // Two or more GBFirma rows give true, while zero or one give false.
            var sql = "select count(id) from GBFirma";
            var countFirmen = connector.ExecuteScalar<int>(sql);
            return countFirmen > 1;
        }
    }
}
