/*
 * Narrows a DataView of addresses by setting its RowFilter. CustomFilter passes the typed text to
 * the injected condition callback, runs a SELECT on GBAdresse through the connector to collect
 * matching IDs, and builds an "ID IN (...)" row filter from them. Anonymous rows are always
 * excluded, archived rows are excluded unless showArchivierteAdressen returns true, and a
 * non-empty staff filter is appended. BeginFiltering applies the same filter without any text, and
 * EndFiltering clears it. Every data source passed in must be a DataView, because SetRowFilter
 * casts to it.
 */
using VELVORA.Core.Contracts.Data;
using System.Data.OleDb;
using VELVORA.Core.Forms.Editors;

using NLog;
using System.Data;
using System;
using System.Text;
using VELVORA.Core;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Forms.Editors
{
    public class AdressFilter : IFindFilter
    {
        /// <summary>
        /// Row filter fragment appended whenever archived addresses are to be hidden.
        /// </summary>
        private const string KEINE_ARCHIVIERTEN_ADRESSEN = "ARCHIVIERT=0";

        private readonly IDbConnector connector;
        /// <summary>
        /// Receives the input with double quotes removed and returns a SQL condition; an empty
        /// string means no ID lookup is done.
        /// </summary>
        private readonly Func<string, string> getAdressFilterCondition;
        private readonly Func<string> getMitarbeiterAdressenFilter;
        private readonly Func<bool> showArchivierteAdressen;

        public string GetFindFilterColumns(string filterText)
        {
            return null;
        }
        #region IFindFilter Members
        public IRepositoryItemAdapter Adapter { get; set; }
        #endregion

        public AdressFilter(IDbConnector connector, Func<string, string> getAdressFilterCondition, 
            Func<bool> showArchivierteAdressen, Func<string> getMitarbeiterAdressenFilter)
        {
            this.showArchivierteAdressen = showArchivierteAdressen;
            this.getMitarbeiterAdressenFilter = getMitarbeiterAdressenFilter;
            this.getAdressFilterCondition = getAdressFilterCondition;
            this.connector = connector;
        }

        private static Logger Logger = LogManager.GetCurrentClassLogger();
        public string GetFilterInput(string inputText, object dataSource)
        {
            return inputText;
        }

        /// <summary>
        /// Runs a database query on each call whose condition is non-empty, and always reports
        /// success.
        /// </summary>
        public bool CustomFilter(string inputText, object dataSource)
        {
            string rowFilter = CreateRowFilter(inputText);
            SetRowFilter(dataSource, rowFilter);
            LogWriter.Trace(Logger, this, "AdressFilter->GetFilterInput: rowFilter = " + rowFilter);
            return true;
        }

        /// <summary>
        /// Example: IDs 3 and 7 found, archived hidden, staff filter F gives "(ID IN (-1,3,7) AND
        /// (anonym = 0)) AND ARCHIVIERT=0 and F".
        /// </summary>
        private string CreateRowFilter(string inputText = null)
        {
            var adressIdsFilter = GetRowFilterForAdressIds(inputText);
            var anonymFilter = "(anonym = 0)";

            // When no ID filter was built, the rows are not restricted by ID at all; only the
            // anonym condition remains.
            var rowFilter = (adressIdsFilter?.Length > 0) 
                ? string.Format("{0} AND {1}", adressIdsFilter, anonymFilter)
                : anonymFilter;

            var mitarbeiterFilter = getMitarbeiterAdressenFilter();
            rowFilter = "(" + rowFilter + ")";

            if (!showArchivierteAdressen())
            {
                rowFilter += " AND " + KEINE_ARCHIVIERTEN_ADRESSEN;
            }

            if (!string.IsNullOrEmpty(mitarbeiterFilter))
            {
                rowFilter += " and " + mitarbeiterFilter;
            }

            return rowFilter;
        }

        private string GetRowFilterForAdressIds(string inputText)
        {
            // A null input is treated as empty text, so the callback still runs and decides
            // whether any condition applies.
            inputText = inputText ?? string.Empty;
            string rowFilter = null;
            
            inputText = inputText.Replace("\"", "");
            string condition = getAdressFilterCondition(inputText);
            // An empty condition skips the query and leaves the result null.
            if (condition != "")
            {
                // A condition starting with "join" is placed directly after the table name; any
                // other condition gets a WHERE prefix.
                if (!condition.StartsWith("join"))
                {
                    condition = "WHERE " + condition;
                }
                // At most 666 IDs are read, so the row filter never lists more than that.
                string command = string.Format("SELECT TOP 666 ID FROM GBAdresse {0}", condition);
                using (OleDbCommand cmd = connector.CreateCommand(command))
                {
                    var rowFilterBuilder = new StringBuilder();
                    // The -1 seed keeps the IN list valid when the query returns no rows: "ID IN
                    // (-1)" then matches no row with a real ID. Rows 12 and 40 give "ID IN
                    // (-1,12,40)".
                    rowFilterBuilder.Append("ID IN (-1");
                    using (OleDbDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            rowFilterBuilder.Append(",");
                            rowFilterBuilder.Append(reader.GetInt32(0));
                        }
                    }
                    rowFilterBuilder.Append(")");
                    rowFilter = rowFilterBuilder.ToString();
                }
            }

            return rowFilter;
        }

        /// <summary>
        /// Throws InvalidCastException if the data source is not a DataView.
        /// </summary>
        private void SetRowFilter(object dataSource, string rowFilter)
        {
            ((DataView)dataSource).RowFilter = rowFilter;
        }


        public void BeginFiltering(object dataSource)
        {
            string rowFilter = CreateRowFilter(null);

            SetRowFilter(dataSource, rowFilter);
        }

        public string GetInitFilterInput()
        {
            return null;
        }

        public void EndFiltering(object dataSource)
        {
            // A null RowFilter makes the DataView show all rows again.
            SetRowFilter(dataSource, null);
        }
    }
}
