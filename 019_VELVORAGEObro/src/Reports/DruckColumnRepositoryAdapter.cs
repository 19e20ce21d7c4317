/*
 * Gives each loaded data table a boolean print-selection column and keeps ticks in that column
 * from counting as unsaved edits. Both behaviours hang off events of the DataTableRepository
 * passed to the constructor.
 */
using VELVORA.Core.Data;
using VELVORA.Core.Data.Extensions;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Data.Contracts;
using VELVORA.GEObüro.Data.Models;
using SqlKata;
using System;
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

        private bool DataTableRepository_ContainsChangedData_PreventSaveChangesMessage(System.Data.DataRow row)
        {
            // A bool tick is swapped to DBNull, the value that a column added after loading holds
            // in existing rows, only while IsChanged runs, and is then written back, so the print
            // column does not sway the result; non-bool values such as DBNull are left untouched.
            object value = row[Constants.DruckAuswahlSpaltenName];
            if (value is bool)
            {
                row[Constants.DruckAuswahlSpaltenName] = DBNull.Value;
            }
            bool changed = row.IsChanged();
            if (value is bool)
            {
                row[Constants.DruckAuswahlSpaltenName] = value;
            }
            return changed;
        }

        private void DataTableRepository_Loaded_AddDruckenColumn(object sender, EventArgs e)
        {
            DataTableRepository repository = (DataTableRepository)sender;
            if (!repository.DataTable.Columns.Contains(Constants.DruckAuswahlSpaltenName))
            {
                repository.DataTable.Columns.Add(Constants.DruckAuswahlSpaltenName, typeof(bool));
            }
        }
    }
}
