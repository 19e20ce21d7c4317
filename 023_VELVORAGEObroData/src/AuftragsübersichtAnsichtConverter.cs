using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using VELVORA.Core.Contracts.Data;
using SqlKata;

namespace VELVORA.GEObüro.Data
{
    /// <summary>
    /// Keeps the list column "#AuftragsübersichtAnsicht" and the text column
    /// "_#AuftragsübersichtAnsicht" in step; the text form puts each id in brackets, so the list 3,
    /// 17 is stored as "[3][17]".
    /// </summary>
    public class AuftragsübersichtAnsichtConverter
    {
        public static void AddWhere(Query query, IIdSupporting idSupporting)
        {
            // Only an int id adds a filter; any other id leaves the query unchanged.
            if (!(idSupporting.Id is int))
            {
                return;
            }

            // For id 3 the pattern is "%[3]%".
            string value = "%[" + idSupporting.Id + "]%";
            query.WhereLike("GBVorgangsart._#AuftragsübersichtAnsicht", value);
        }

        public static void AddColumn(DataTable dataTable)
        {
            // Only the list column is added here; the "_#" text column must already be in the
            // table for the conversions to find it.
            dataTable.Columns.Add("#AuftragsübersichtAnsicht", typeof(IList<object>))
                .Caption = "Auftragsübersicht Ansicht";
        }

        /// <summary>
        /// Only added or modified rows are converted, so unchanged rows keep their stored text.
        /// </summary>
        public static void ConvertFromListToString(DataTable dataTable)
        {
            DataRow[] GetChangedRows(DataTable table)
            {
                return table.Rows.Cast<DataRow>()
                    .Where(r => r.RowState == DataRowState.Added ||
                                r.RowState == DataRowState.Modified)
                    .ToArray();
            }

            var rows = GetChangedRows(dataTable);
            ConvertFromListToString(dataTable,
                                    rows);
        }

        private static void ConvertFromListToString(DataTable dataTable,
                                                    DataRow[] rows)
        {
            if (rows == null)
            {
                return;
            }

            if (rows.Length == 0)
            {
                return;
            }

            var pureColumn = dataTable.Columns["#AuftragsübersichtAnsicht"];
            var column = dataTable.Columns["_#AuftragsübersichtAnsicht"];
            foreach (var dataRow in rows)
            {
                var listValue = dataRow[pureColumn] as IList<object>;
                // A null list, or a DBNull cell, which "as" also turns into null, leaves the row's
                // old text untouched.
                if (!(listValue is null))
                {
                    string value = ConvertListToString(listValue);
                    dataRow[column] = value;
                }
            }
        }

        public static string ConvertListToString(IList<object> value)
        {
            // An empty list gives null rather than "[]", which matches ConvertStringToList, where
            // an empty string gives null.
            if (value == null || value.Count == 0)
            {
                return null;
            }

            string contents = String.Join("][",
                                          value);
            return "[" + contents + "]";
        }

        public static void ConvertStringToList(DataTable dataTable)
        {
            try
            {
                // EndLoadData in the finally block runs even if one row fails.
                dataTable.BeginLoadData();

                var pureColumn = dataTable.Columns["#AuftragsübersichtAnsicht"];
                var column = dataTable.Columns["_#AuftragsübersichtAnsicht"];
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    // Rows whose text cell is not a string, such as DBNull, keep their list cell
                    // as it is.
                    if (dataRow[column] is string stringRows)
                    {
                        dataRow[pureColumn] = ConvertStringToList(stringRows);
                    }
                }

                //damit nach dem starten des programms keine Datensätze geändert sind
                dataTable.AcceptChanges();
            }
            finally
            {
                dataTable.EndLoadData();
            }
        }

        public static List<object> ConvertStringToList(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }

            // Splitting on both brackets and dropping empty parts turns "[3][17]" into "3" and
            // "17".
            string[] splittedValues = value.Split(new char[2] { ']', '[' },
                                                  StringSplitOptions.RemoveEmptyEntries);

            List<object> tempList = new List<object>();
            foreach (string splittedValue in splittedValues)
            {
                var intResult = 0;
                // Parts that are not integers are dropped, so text without any integer gives an
                // empty list, not null.
                if (Int32.TryParse(splittedValue, out intResult))
                {
                    tempList.Add(intResult);
                }
            }

            return tempList;
        }
    }
}
