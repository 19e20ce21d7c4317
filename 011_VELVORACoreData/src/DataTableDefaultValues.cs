using VELVORA.Core.Contracts.Data;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

namespace VELVORA.Core.Data
{
    /// <summary>
    /// Gives the columns of a loaded table the default values their database table declares
    /// (constants only: numbers and texts; function defaults such as getdate() are left out). The
    /// defaults of a table are read once per process until ResetValuesFor clears them.
    /// </summary>
    public class DataTableDefaultValues
    {
        private static readonly Dictionary<string, Dictionary<string, string>> defaults =
            new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);

        private readonly DataTable table;
        private readonly IDbConnector connector;

        public DataTableDefaultValues(DataTable table, IDbConnector connector)
        {
            this.table = table;
            this.connector = connector;
        }

        /// <summary>
        /// Forgets the read defaults of the table, e.g. after its columns have changed.
        /// </summary>
        public static void ResetValuesFor(string tableName)
        {
            lock (defaults)
                defaults.Remove(tableName);
        }

        public void SetDefaultValuesForColumnsOf(string tableName)
        {
            foreach (var columnDefault in GetDefaults(tableName))
            {
                DataColumn column = table.Columns[columnDefault.Key];
                if (column == null)
                    continue;
                object value = ParseDefault(columnDefault.Value, column.DataType);
                if (value != null)
                    column.DefaultValue = value;
            }
        }

        private Dictionary<string, string> GetDefaults(string tableName)
        {
            lock (defaults)
            {
                if (!defaults.TryGetValue(tableName, out var result))
                {
                    result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    using (var command = connector.CreateCommand("SELECT COLUMN_NAME, COLUMN_DEFAULT FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME=? AND COLUMN_DEFAULT IS NOT NULL"))
                    {
                        command.Parameters.Add(connector.CreateParameter(tableName));
                        using (var reader = command.ExecuteReader())
                            while (reader.Read())
                                result[reader.GetString(0)] = reader.GetString(1);
                    }
                    defaults.Add(tableName, result);
                }
                return result;
            }
        }

        /// <summary>
        /// SQL Server keeps a default as an expression in parentheses, e.g. "((0))" or "(N'abc')".
        /// Null for an expression that is no constant or does not fit the column's type.
        /// </summary>
        internal static object ParseDefault(string expression, Type type)
        {
            string text = expression.Trim();
            while (text.Length >= 2 && text[0] == '(' && text[text.Length - 1] == ')')
                text = text.Substring(1, text.Length - 2).Trim();
            if (text.StartsWith("N'"))
                text = text.Substring(1);
            bool quoted = text.Length >= 2 && text[0] == '\'' && text[text.Length - 1] == '\'';
            if (quoted)
                text = text.Substring(1, text.Length - 2).Replace("''", "'");
            try
            {
                if (type == typeof(string))
                    return quoted ? text : null;
                if (type == typeof(bool))
                    return text != "0";
                if (type == typeof(Guid))
                    return quoted ? (object)new Guid(text) : null;
                return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
