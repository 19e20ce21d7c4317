/*
 * Helpers on DataRow: typed reads of a column, creating wrapper objects through a constructor that
 * takes the row, listing columns that have default values, and change detection. The row-level
 * IsChanged checks only columns that DataColumnExtension marks as persistent, comparing each one
 * through the per-column overload.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace VELVORA.Core.Data.Extensions
{
    public static class DataRowExtension
    {
        public static T GetValue<T>(this DataRow row, string columnName, DataRowVersion dataRowVersion = DataRowVersion.Default)
        {
            try
            {
                object value = row[columnName, dataRowVersion];
                // A DBNull or a value of another type gives default(T) instead of a cast error, so
                // a DBNull read as int returns 0.
                if (typeof(T).IsSubclassOf(typeof(Nullable)) || !(value is T))
                {
                    return default;
                }
                return (T) value;
            }
            catch (Exception e)
            {
                // Every failure is rethrown with the column name, including an unknown column or a
                // version the row lacks, such as Original on an added row.
                throw new Exception($"Beim Zugriff auf die Spalte '{columnName}' kam es zu einem Absturz.", e);
            }
        }

        public static TInterface CreateItem<TInterface, TClass>(this DataRow row) where TClass: class, TInterface
        {
            // TClass needs a public constructor that takes a DataRow, otherwise Activator throws.
            return (TInterface)Activator.CreateInstance(typeof(TClass), row);
        }

        public static TClass CreateItem<TClass>(this DataRow row) where TClass : class
        {
            return (TClass)Activator.CreateInstance(typeof(TClass), row);
        }

        public static IEnumerable<string> GetColumnNamesWithDefaultValue(this DataRow row) 
        {
            List<string> columnsWithDefault = new List<string>();
            foreach(DataColumn column in row.Table.Columns)
            {
                // A column with no default set has DBNull as its DefaultValue. The names collected
                // here are upper-cased.
                if(!Equals(column.DefaultValue, DBNull.Value)) {
                    columnsWithDefault.Add(column.ColumnName.ToUpper());
                }
            }
            return columnsWithDefault;
        }

        public static bool IsChanged(this DataRow row, string columnName) 
        {
            if(row.RowState == DataRowState.Unchanged) return false;
            // Added, Deleted and Detached rows count as changed for every column, and this return
            // comes before the Current version of a deleted row would be read.
            if(row.RowState != DataRowState.Modified) return true;

            object originalValue = row[columnName, DataRowVersion.Original];
            object currentValue = row[columnName, DataRowVersion.Current];

            // Compares the two versions with Equals, so boxed 5 against boxed 5 or DBNull against
            // DBNull counts as unchanged.
            return originalValue == null && currentValue != null || originalValue != null && !originalValue.Equals(currentValue);
        }

        public static bool IsChanged(this DataRow row, int columnIndex) 
        {
            if(row.RowState == DataRowState.Unchanged) return false;
            if(row.RowState != DataRowState.Modified) return true;

            object originalValue = row[columnIndex, DataRowVersion.Original];
            object currentValue = row[columnIndex, DataRowVersion.Current];

            return originalValue == null && currentValue != null || originalValue != null && !originalValue.Equals(currentValue);
        }

        public static bool IsChanged(this DataRow row) 
        {
            if(row.RowState == DataRowState.Unchanged) return false;
            if(row.RowState != DataRowState.Modified) return true;

            foreach(DataColumn column in row.Table.Columns) {
                if(column.IsPersistent() && row.IsChanged(column.Ordinal)) return true;
            }
            return false;
        }
    }
}
