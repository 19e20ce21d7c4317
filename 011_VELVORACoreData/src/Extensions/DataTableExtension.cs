/*
 * Prepares DataTable rows for saving and turns them into bound item lists. NullEmptyStrings first
 * gathers the added or modified rows and the writable, nullable string columns, then writes DBNull
 * into each of those cells that holds null or an empty string. GetActiveRows drops deleted and
 * detached rows. ToBindingList maps each remaining row to an item with CreateItem and wraps the
 * list in a RepositoryBindingList tied to the given manager.
 */
using VELVORA.Core.Contracts.Data;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;

namespace VELVORA.Core.Data.Extensions
{
    public static class DataTableExtension
    {
        /// <summary>
        /// Only Added and Modified rows are visited, so Unchanged rows are not switched to Modified
        /// by this pass.
        /// </summary>
        public static void NullEmptyStrings(this DataTable dataTable)
        {
            DataRow[] modifiedRows = GetModifiedRowsFrom(dataTable);
            DataColumn[] nullableStringColumns = GetNullableStringColumnsFrom(dataTable);
            NullEmptyStrings(modifiedRows, nullableStringColumns);
        }

        private static void NullEmptyStrings(DataRow[] modifiedRows, DataColumn[] nullableStringColumns)
        {
            foreach (DataRow row in modifiedRows)
            {
                NullEmptyString(row, nullableStringColumns);
            }
        }

        private static DataColumn[] GetNullableStringColumnsFrom(DataTable dataTable)
        {
            // Read-only columns would throw on assignment, and columns without AllowDBNull would
            // reject DBNull, so both are left out.
            return (from column in dataTable.Columns.Cast<DataColumn>()
                    where column.DataType == typeof(string) &&
                          column.AllowDBNull &&
                          !column.ReadOnly
                    select column).ToArray();
        }

        private static DataRow[] GetModifiedRowsFrom(DataTable dataTable)
        {
            return (from row in dataTable.Rows.Cast<DataRow>()
                    where row.RowState == DataRowState.Added ||
                          row.RowState == DataRowState.Modified
                    select row).ToArray();
        }

        /// <summary>
        /// Deleted rows are skipped because reading their current values throws.
        /// </summary>
        public static DataRow[] GetActiveRows(this DataTable dataTable)
        {
            return (from row in dataTable.Rows.Cast<DataRow>()
                    where row.RowState != DataRowState.Detached &&
                          row.RowState != DataRowState.Deleted
                    select row).ToArray();
        }

        private static void NullEmptyString(DataRow row, IEnumerable<DataColumn> nullableStringColumns)
        {
            foreach (var col in nullableStringColumns)
            {
                // A DBNull cell casts to null and is written back as DBNull, while a
                // whitespace-only string such as " " is not empty and stays.
                if (string.IsNullOrEmpty(row[col] as string))
                {
                    row[col] = DBNull.Value;
                }
            }
        }
        /// <summary>
        /// Each row is built as TClass but exposed through TInterface, so the list and manager work
        /// on the interface type.
        /// </summary>
        public static BindingList<TInterface> ToBindingList<TInterface, TClass>(this DataTable dataTable, IRepositoryManager<TInterface> manager) where TClass : class, TInterface
        {
            return new RepositoryBindingList<TInterface>(dataTable.GetActiveRows().Select(row => row.CreateItem<TInterface, TClass>()).ToList(), manager);
        }

        public static BindingList<TClass> ToBindingList<TClass>(this DataTable dataTable, IRepositoryManager<TClass> manager) where TClass : class
        {
            return new RepositoryBindingList<TClass>(dataTable.GetActiveRows().Select(row => row.CreateItem<TClass>()).ToList(), manager);
        }
    }
}
