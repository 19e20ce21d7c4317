using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace VELVORA.GEObüro.Suche.Data
{
    /// <summary>
    /// The search store: rows collected from several searches of one search object. Rows count
    /// as the same when their ID matches, or, in results without an ID column, when all values
    /// match.
    /// </summary>
    public class Suchspeicher : ISuchspeicher
    {
        private const string IdColumnName = "ID";

        private readonly Func<DataTable> getErgebnisse;
        private readonly Func<string> getSuchName;
        private string suchName;

        public event EventHandler Changed;

        /// <summary>
        /// The same table object for the whole lifetime, so a grid bound to it follows every
        /// change.
        /// </summary>
        public DataTable DataTable { get; } = new DataTable();

        public bool HasData => DataTable.Rows.Count > 0;

        public Suchspeicher(Func<DataTable> getErgebnisse, Func<string> getSuchName)
        {
            this.getErgebnisse = getErgebnisse;
            this.getSuchName = getSuchName;
        }

        /// <summary>
        /// Empties the store; the next Add takes the columns of the current results.
        /// </summary>
        public void Invalidate()
        {
            DataTable.Reset();
            suchName = null;
            OnChanged();
        }

        /// <summary>
        /// Adds the rows not yet held. Rows of another search object, or of results with other
        /// columns, start the store anew.
        /// </summary>
        public void Add(IEnumerable<DataRow> dataRows)
        {
            if (!FitsCurrentErgebnisse())
            {
                StartWithCurrentErgebnisse();
            }

            var keys = new HashSet<object>(DataTable.Rows.Cast<DataRow>().Select(GetKey), KeyComparer.Instance);
            DataTable.BeginLoadData();
            foreach (var row in dataRows)
            {
                if (keys.Add(GetKey(row)))
                {
                    DataTable.ImportRow(row);
                }
            }
            DataTable.EndLoadData();
            DataTable.AcceptChanges();

            OnChanged();
        }

        public void Remove(IEnumerable<DataRow> dataRows)
        {
            var keys = new HashSet<object>(dataRows.Select(GetKey), KeyComparer.Instance);
            RemoveWhere(row => keys.Contains(GetKey(row)));
        }

        public void Intersect(IEnumerable<DataRow> dataRows)
        {
            var keys = new HashSet<object>(dataRows.Select(GetKey), KeyComparer.Instance);
            RemoveWhere(row => !keys.Contains(GetKey(row)));
        }

        private void RemoveWhere(Func<DataRow, bool> predicate)
        {
            foreach (var row in DataTable.Rows.Cast<DataRow>().Where(predicate).ToList())
            {
                DataTable.Rows.Remove(row);
            }

            OnChanged();
        }

        private bool FitsCurrentErgebnisse()
        {
            var ergebnisse = getErgebnisse();
            if (suchName != getSuchName() || DataTable.Columns.Count != ergebnisse.Columns.Count)
            {
                return false;
            }

            return ergebnisse.Columns.Cast<DataColumn>()
                .All(c => DataTable.Columns.Contains(c.ColumnName) && DataTable.Columns[c.ColumnName].DataType == c.DataType);
        }

        private void StartWithCurrentErgebnisse()
        {
            DataTable.Reset();
            foreach (DataColumn column in getErgebnisse().Columns)
            {
                DataTable.Columns.Add(column.ColumnName, column.DataType);
            }
            suchName = getSuchName();
        }

        private static object GetKey(DataRow row)
        {
            if (row.Table.Columns.Contains(IdColumnName))
            {
                return row[IdColumnName];
            }

            return row.ItemArray;
        }

        private void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Compares IDs by value and value lists element by element.
        /// </summary>
        private class KeyComparer : IEqualityComparer<object>
        {
            public static readonly KeyComparer Instance = new KeyComparer();

            public new bool Equals(object x, object y)
            {
                if (x is object[] a && y is object[] b)
                {
                    return a.SequenceEqual(b);
                }

                return object.Equals(x, y);
            }

            public int GetHashCode(object obj)
            {
                if (obj is object[] values)
                {
                    return values.Aggregate(17, (hash, value) => hash * 31 + (value?.GetHashCode() ?? 0));
                }

                return obj?.GetHashCode() ?? 0;
            }
        }
    }
}
