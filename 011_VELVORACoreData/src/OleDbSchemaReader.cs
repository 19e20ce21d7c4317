/*
 * Asks SQL Server for the result shape of an OLE DB adapter's select. It temporarily rewrites the
 * adapter's command text into a call to sp_describe_first_result_set, fills a new DataTable
 * through the same adapter and restores the original text afterwards. Positional '?' markers are
 * renamed @a0, @a1 and so on, and declared with SQL type names mapped from the command's
 * parameters by position. Failures come back wrapped in one exception with the original as inner
 * exception.
 */
using System.Data;
using System.Data.OleDb;
using System;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics.CodeAnalysis;

namespace VELVORA.Core.Data
{
    public class OleDbSchemaReader
    {
        public void SetDataTypeInDataTable(DataTable dataTable
                                         , OleDbDataAdapter da)
        {
            var connectionstring = da.SelectCommand.Connection.ConnectionString;
            var schemTable = GetSchemaFromSelectCommand(da);

            KorrigiereColumnTypes(dataTable, schemTable);
        }

        private void KorrigiereColumnTypes(DataTable dataTable, DataTable schemaTable)
        {
            foreach (DataRow row in schemaTable.Rows)
            {   
            }
        }

        protected DataTable GetSchemaFromSelectCommand(OleDbDataAdapter da)
        {
            // The original text is saved so the finally block can put it back whether or not the
            // schema query succeeds; otherwise the adapter would keep the rewritten command.
            var select = da.SelectCommand.CommandText;
            try
            {
                SetSelectCommandTextForSchemaQuery(da, select);
                return GetSchemaTable(da);
            }
            catch (Exception e)
            {
                throw new Exception("Das SChema der Query konnte nicht abgerufen werden.", e);
            }
            finally
            {
                da.SelectCommand.CommandText = select;
            }
        }

        private static DataTable GetSchemaTable(OleDbDataAdapter da)
        {
            var dataTable = new DataTable();
            // Fill runs the rewritten command, so the rows describe the result columns of the
            // select, one row per column, rather than holding its data.
            da.Fill(dataTable);
            return dataTable;
        }

        private void SetSelectCommandTextForSchemaQuery(OleDbDataAdapter da, string select)
        {
            var parameterList = new List<string>();
            // The renaming must run first, because the number of collected names decides how many
            // command parameters are read for their types.
            var selectWithNewParameters = FillParameterList(select, parameterList);

            var parameterValues = CreateParameterString(da.SelectCommand, parameterList);
            da.SelectCommand.CommandText = GetCommandTextForSchemaQuery(selectWithNewParameters, parameterValues);
        }

        private string GetCommandTextForSchemaQuery(string selectWithNewParameters, string parameterValues)
        {
            var select = EscapeSelect(selectWithNewParameters);
            // Example: x = 'a' and y = ? with an Int32 parameter becomes
            // sp_describe_first_result_set N'x = ''a'' and y = @a0', N'@a0 int'.
            return "sp_describe_first_result_set N'" + select + "'" + parameterValues;
        }

        private string EscapeSelect(string select)
        {
            // Doubling single quotes keeps the select valid inside the N'...' literal.
            return select.Replace("'", "''");
        }

        private string CreateParameterString(OleDbCommand oleDbCommand, List<string> paramterNames)
        {
            StringBuilder builder = new StringBuilder();
            var parameter = oleDbCommand.Parameters;
            // Names and command parameters are paired by position, so the command needs at least
            // as many parameters as there were '?' markers, or indexing the collection fails.
            for (var i = 0; i < paramterNames.Count; i++)
            {
                var name = paramterNames[i];
                var type = GetDbTypeName(parameter[i].DbType);

                builder.Append(name)
                .Append(" ")
                .Append(type)
                .Append(",")
                ;
            }
            // The trailing comma is trimmed; with no markers the string stays empty and nothing is
            // appended to the procedure call.
            var result = builder.ToString()
                .TrimEnd(",".ToCharArray())
                .Trim();
            if (result.Length > 0)
            {
                result = ", N'" + result + "'";
            }

            return result;
        }

        /// <summary>
        /// Maps to SQL Server type names for the parameter declarations; unlisted types, including
        /// AnsiString and String, fall back to varchar(max).
        /// </summary>
        private string GetDbTypeName(DbType dbType)
        {
            switch (dbType)
            {
                case DbType.Binary:
                    return "varbinary";
                case DbType.Boolean:
                    return "bit";
                case DbType.Currency:
                    return "money";
                case DbType.Date:
                    return "date";
                case DbType.DateTime:
                    return "datetime";
                case DbType.DateTime2:
                    return "datetime2";
                case DbType.Byte:
                    return "tinyint";
                case DbType.Decimal:
                    return "decimal";
                case DbType.Double:
                    return "real";
                case DbType.Guid:
                    return "uniqueidentifier";
                case DbType.Int16:
                case DbType.SByte:
                case DbType.Single:
                case DbType.UInt16:
                    return "smallint";
                case DbType.Int32:
                case DbType.UInt32:
                case DbType.VarNumeric:
                    return "int";
                case DbType.Int64:
                case DbType.UInt64:
                    return "bigint";
                case DbType.Time:
                    return "time";
                case DbType.Xml:
                    return "xml";
                case DbType.DateTimeOffset:
                    return "datetimeoffset";
                case DbType.AnsiString:
                default:
                    return "varchar(max)";
            }
        }

        private string FillParameterList(string query, List<string> parameter)
        {
            StringBuilder modifiedQuery = new StringBuilder();
            for (int i = 0; i < query.Length; i++)
            {
                var character = query[i];

                // Each '?' becomes @a plus its zero-based position. Example: a = ? or b = ?
                // becomes a = @a0 or b = @a1, and the list receives @a0 and @a1.
                if (character == '?')
                {
                    var parameterName = string.Format("@a{0}", parameter.Count);
                    parameter.Add(parameterName);
                    modifiedQuery.Append(parameterName);
                }
                else
                {
                    modifiedQuery.Append(character);
                }
            }
            return modifiedQuery.ToString();
        }
    }
}
