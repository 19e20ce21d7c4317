/*
 * Keeps a repository's DataTable ready for print selection. After each load it adds a
 * non-persistent bool column with that name, holding false in every row. A ContainsChangedData
 * handler reports whether a row has changes. It also resets rows whose RowState says Modified even
 * though IsChanged reports no change.
 */
using VELVORA.Core.Data;
using VELVORA.Core.Data.Extensions;
using VELVORA.GEObüro.Contracts;
using System.Linq;
using System.Data;

namespace VELVORA.GEObüro.Reports
{
    public class DruckColumnRepositoryAdapter
    {
        public DruckColumnRepositoryAdapter(DataTableRepository dataTableRepository)
        {
            dataTableRepository.Loaded += DataTableRepository_Loaded_AddDruckenColumn;
            dataTableRepository.ContainsChangedData += DataTableRepository_ContainsChangedData_PreventSaveChangesMessage;
        }

        /// <summary>
        /// Returns the IsChanged result unchanged. When that result is false but RowState is still
        /// Modified, AcceptChanges sets the row back to Unchanged.
        /// </summary>
        private bool DataTableRepository_ContainsChangedData_PreventSaveChangesMessage(DataRow row)
        {
            bool isChanged = row.IsChanged();
            if (!isChanged && row.RowState == DataRowState.Modified)
            {
                row.AcceptChanges();
            }
            return isChanged;
        }


        private void DataTableRepository_Loaded_AddDruckenColumn(object sender, System.EventArgs e)
        {
            DataTableRepository dataTableRepository = (DataTableRepository)sender;
            // Loaded can fire again for the same table; the Contains check keeps the column from
            // being added twice.
            if (!dataTableRepository.DataTable.Columns.Contains(Constants.DruckAuswahlSpaltenName))
            {
                DataColumn druckAuswahlColumn = dataTableRepository.DataTable.Columns.Add(Constants.DruckAuswahlSpaltenName, typeof(bool));
                druckAuswahlColumn.SetPersistent(false);
                druckAuswahlColumn.DefaultValue = false;
                // Rows that existed before the column was added hold DBNull in it, because
                // DefaultValue is set only after Add. Writing false into them also turns Unchanged
                // rows into Modified ones, which the ContainsChangedData handler can reset.
                foreach (DataRow row in dataTableRepository.DataTable.Rows)
                {
                    if (row.IsNull(druckAuswahlColumn))
                    {
                        row[druckAuswahlColumn] = false;
                    }
                }
                // Must come after the fill loop, because setting AllowDBNull to false on a column
                // that still holds nulls throws.
                druckAuswahlColumn.AllowDBNull = false;
            }
        }
    }
}
