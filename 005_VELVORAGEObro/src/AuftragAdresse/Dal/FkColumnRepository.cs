/*
 * Base repository that, after each load, makes the first selected id the default value of its key
 * column, so rows added later carry that key unless another is set.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;
using System;

namespace VELVORA.GEObüro.AuftragAdresse.Dal
{
    public abstract class FkColumnRepository : DataTableRepository
    {
        private readonly string fkColumnName;
        private readonly Lazy<IIdSelections> idSelections;

        public FkColumnRepository(IDbConnector connector,
                                  ISelectQuery query,
                                  string fkColumnName,
                                  Lazy<IIdSelections> idSelections) : base(connector, query)
        {
            this.fkColumnName = fkColumnName;
            this.idSelections = idSelections;
            // Subscribed once here, so the default is refreshed on every load.
            this.Loaded += new EventHandler(FkColumnRepository_Loaded);
        }

        /// <summary>
        /// Each guard leaves the column unchanged: no selection, an empty selection, no table or no
        /// column of that name. Example: selected ids [42, 7] give new rows a key of 42.
        /// </summary>
        private void FkColumnRepository_Loaded(object sender, EventArgs e)
        {
            int[] ids = idSelections.Value.Ids;

            if (ids == null)
            {
                return;
            }

            if (ids.Length == 0)
            {
                return;
            }

            if (this.DataTable == null)
            {
                return;
            }

            var fkCol = this.DataTable.Columns[fkColumnName];
            if (fkCol == null)
            {
                return;
            }

            fkCol.DefaultValue = ids[0];
        }
    }
}
