/*
 * Select text listing, from INFORMATION_SCHEMA.COLUMNS, every table that has a column of the given
 * name; single quotes in the name are doubled, so O'X is sent as O''X.
 */
using System.Collections.Generic;
using VELVORA.Core.Contracts.Data;


namespace VELVORA.GEObüro.Data
{
    public class TabellenMitColumnQuery : ISelectQuery
    {
        public const string TableColumName = "TABLE_NAME";

        public IEnumerable<object> Parameters { get; }

        public string ColumnName { get; set; }

        public string Select { get; }

        public TabellenMitColumnQuery(string columnName)
        {
            ColumnName = columnName;
            // Built once here, so changing ColumnName later does not change Select.
            Select     = @"
SELECT TABLE_NAME
FROM INFORMATION_SCHEMA.COLUMNS
WHERE COLUMN_NAME = '" + ColumnName?.Replace("'", "''") + "'";
        }

        public string TableSelect { get; }
    }
}
