/*
 * Wraps an OleDbCommandBuilder that quotes identifiers with square brackets and supplies insert,
 * update and delete commands for an adapter. Commands are regenerated when rewriting is enabled
 * and either forced or the select contains a join. Each row update then passes through
 * OnRowUpdating, which hands the command the select command's connection and transaction and, for
 * updates, rebuilds the WHERE clause from key columns and changed columns' original values. The
 * rebuild reads non-public members of DbCommandBuilder through reflection, and RefreshSchema must
 * run after schema changes so both stay in step.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Runtime.InteropServices;
using System.Data.Common;
using System.Reflection;
using System.Drawing;
using System.Text.RegularExpressions;

namespace VELVORA.Core.Data
{
   public class CommandBuilder
    {
       protected OleDbCommandBuilder commandBuilder;
       private bool rewriteCommands = false, rewriteForce = false;

       /// <summary>
       /// Column names left out of the rebuilt WHERE clause even when they are keys or have
       /// changed; callers fill this list through ColumnExceptions.
       /// </summary>
       private List<string> columnExceptions = new List<string>();
        public List<string> ColumnExceptions
        {
            get
            {
                return columnExceptions;
            }
        }

       public CommandBuilder(OleDbDataAdapter adapter, bool rewriteCommands = true, 
           bool rewriteForce = false)
       {
           this.rewriteForce = rewriteForce;
           this.rewriteCommands = rewriteCommands;

           commandBuilder = new OleDbCommandBuilder(adapter);
           commandBuilder.QuotePrefix = "[";
           commandBuilder.QuoteSuffix = "]";

           ResetCommands();
           // Every row the adapter updates, inserts or deletes passes through OnRowUpdating.
           adapter.RowUpdating += OnRowUpdating;
       }

        public void ResetCommands()
        {
            // Check for case of (bad) Select command using JOIN in the FROM clause
            bool hasJoin = DataAdapter.SelectCommand.CommandText.ToLower().IndexOf("join") > -1;

            // Because | binds tighter than &&, this reads rewriteCommands && (rewriteForce |
            // hasJoin), so nothing is regenerated unless rewriteCommands is true. The join test is
            // a plain substring search, so any "join" in the text counts, even inside a column
            // name.
            if (rewriteCommands && rewriteForce | hasJoin)
            {
                setCommands(hasJoin);
            }
        }

       private void setCommands(bool rewriteSelect)
       {
           // The builder cannot derive commands from a joined select. The select is therefore
           // briefly replaced with "SELECT * FROM table", using the first token after "from", and
           // restored afterwards.
           String selectCommand = commandBuilder.DataAdapter.SelectCommand.CommandText;
           // Makes update and insert commands, removing selection columns if exists.       
           if (rewriteSelect)
           {
               // Example: "SELECT o.X FROM Orders o JOIN Items i ON ..." yields the text after
               // "from" as "Orders o JOIN Items i ON ...", then "Orders", and the temporary select
               // "SELECT * FROM Orders".
               string FromText = "SELECT * FROM ";
               // find table name
               string selectCmdLower = selectCommand.Substring(Regex.Match(selectCommand, @"from\s", RegexOptions.IgnoreCase).Index + "from".Length).Trim();
               // Remove any alias
               int aliasIndex = selectCmdLower.IndexOfAny(new char[] { ' ', '\r', '\n' });
               // Only a space, CR or LF ends the table name, so an alias that follows a tab stays
               // attached to it.
               if (aliasIndex > 0)
               {
                   selectCmdLower = selectCmdLower.Substring(0, aliasIndex);
               }
               commandBuilder.DataAdapter.SelectCommand.CommandText = FromText + selectCmdLower;

           }

           commandBuilder.DataAdapter.InsertCommand = commandBuilder.GetInsertCommand();
           // Update and delete generation can fail, for example when the builder finds no key.
           // Such failures are swallowed, leaving the commands the adapter already had. An update
           // command set before a failing delete stays in place.
           try
           {
               commandBuilder.DataAdapter.UpdateCommand = commandBuilder.GetUpdateCommand();
               commandBuilder.DataAdapter.DeleteCommand = commandBuilder.GetDeleteCommand();
           }
           catch
           { }

           if (rewriteSelect)
           {
               // restore original
               commandBuilder.DataAdapter.SelectCommand.CommandText = selectCommand;
           }

       }

       protected void OnRowUpdating(object sender, OleDbRowUpdatingEventArgs args)
        {
            if (args.Command == null)
                return;

            OleDbDataAdapter adapter = (OleDbDataAdapter)sender;
            // Generated commands run on the select command's connection and under whatever
            // transaction that command currently holds.
            args.Command.Connection = adapter.SelectCommand.Connection;
            args.Command.Transaction = adapter.SelectCommand.Transaction;

            // Only updates get a rebuilt WHERE clause; inserts and deletes keep the builder's
            // text.
            if (args.StatementType == StatementType.Update)
                if (args.Command.CommandText != null)
                    ReplaceWhere(args.Command, args.Row);
        }

        private string EscapeLikeString(string text, string escape)
        {
            // The escape character is doubled first so that escapes added afterwards are not
            // doubled again; with "!", "50%_a!" becomes "50!%!_a!!".
            text = text.Replace(escape, escape + escape).Replace("[", escape + "[").Replace("]", escape + "]").Replace("%", escape + "%").Replace("_", escape + "_");
            // Patterns longer than 4000 characters are cut to 3999 and end in "%", so the
            // condition then matches any value starting with that prefix.
            if (text.Length > 4000)
            {
                text = text.Substring(0, 4000 - 1) + "%";
            }
            return text;
        }
        private void ReplaceWhere(OleDbCommand cmd, DataRow row)
        {
            string commandText;
            int whereIndex;
            int parameterCounter;
            commandText = cmd.CommandText;
            // The last WHERE, found case-insensitively, marks where the builder's own condition
            // starts; everything from there on is replaced.
            whereIndex = commandText.ToUpper().LastIndexOf("WHERE");
            commandText = commandText.Substring(0, whereIndex) + "WHERE ";
            object builder = commandBuilder;
            Type builderType = typeof(DbCommandBuilder);
            // These non-public DbCommandBuilder fields hold schema rows and source column names at
            // matching indexes. If a field is absent, getFieldValue returns null, and a null name
            // array leaves the command unchanged.
            object[] schemaRows = (object[])getFieldValue(builderType, builder,"_dbSchemaRows");
            string[] feld = (string[])getFieldValue(builderType, builder, "_sourceColumnNames");
            if (feld != null) {
                // Remove parameters from command
                parameterCounter = commandText.Length - commandText.Replace("?", "").Length;
                // The count covers the "?" placeholders before WHERE. E.g. "UPDATE [T] SET [A] =
                // ?, [B] = ? WHERE ..." gives 2, and every parameter past the second, which
                // belonged to the old condition, is removed from the end.
                while (cmd.Parameters.Count > parameterCounter)
                {
                    OleDbParameter parameter = cmd.Parameters[cmd.Parameters.Count - 1];
                    cmd.Parameters.Remove(parameter);
                }
                string sql = "";
                foreach (DataColumn column in row.Table.Columns) {
                    int index = findIndex(feld, column.ColumnName);
                    if (index >= 0 && ! columnExceptions.Contains( column.ColumnName))
                    {
                        object schemaRow = schemaRows[index];
                        string basisSpaltenName = (string)getPropertyValue(schemaRow.GetType(), schemaRow, "BaseColumnName");
                        object original = row[column, DataRowVersion.Original];
                        object current = row[column, DataRowVersion.Current];
                        // A column enters the condition if the schema marks it as a key, or if its
                        // value changed and it is not an Image or byte array column; unchanged
                        // non-key columns are not compared.
                        if ((bool)getPropertyValue(schemaRow.GetType(), schemaRow, "IsKey") || 
                                  (original != null && ! original.Equals(current) && column.DataType != typeof(Image) && column.DataType != typeof(byte[])))
                        {
                            if (sql.Length > 0) {
                                sql += "AND ";
                            }
                            sql += commandBuilder.QuotePrefix + basisSpaltenName + QuoteSuffix;
                            // An original DBNull becomes IS NULL without a parameter, since a
                            // comparison with NULL never matches in SQL.
                            if (original is DBNull)
                            {
                                sql += " IS NULL ";
                            }
                            else
                            {
                                // Add parameter to command
                                parameterCounter += 1;
                                // String columns compare with LIKE so that the escaped pattern and
                                // its ESCAPE clause apply; other types use =.
                                if (column.DataType == typeof(string))
                                {
                                    sql += " LIKE ? ";
                                    if (original is string)
                                    {
                                        original = EscapeLikeString((string)original, "!");
                                         sql += " ESCAPE '!' ";
                                    }
                                }
                                else
                                {
                                    sql += " = ? ";
                                }
                                OleDbParameter parameter = cmd.CreateParameter();
                                parameter.Direction = ParameterDirection.Input;
                                parameter.SourceColumn = feld[index];
                                parameter.SourceVersion = DataRowVersion.Original;
                                parameter.Value = original;
                                // Numbering continues from the SET placeholders, so with two SET
                                // parameters the first condition parameter is @p3.
                                parameter.ParameterName = "@p" + parameterCounter.ToString();

                                if (parameter.Value is DateTime)
                                {
                                    parameter.Precision = 23;
                                    parameter.Scale = 3;
                                }

                                cmd.Parameters.Add(parameter);
                            }
                        }
                    }
                }

                // Example: with two SET parameters, an unchanged key Id and Name changed from "Ab"
                // to "Ac", the text ends "WHERE [Id] = ? AND [Name] LIKE ?  ESCAPE '!' ", bound to
                // @p3 and @p4.
                cmd.CommandText = commandText + sql;
            }
        }

        private int findIndex(string[] feld, string name) {
            for (int index = 0; index < feld.Length; index++) {
                if (feld[index] == name)
                {
                    return index;
                }
            }
            return -1;
        }

        public OleDbDataAdapter 
            DataAdapter
        {
            get
            {
                return commandBuilder.DataAdapter;
            }
            set
            {
                commandBuilder.DataAdapter = value;
            }
        }

        public string QuotePrefix
        {
            get
            {
                return commandBuilder.QuotePrefix;
            }
            set
            {
                commandBuilder.QuotePrefix = value;
            }
        }

        public string QuoteSuffix
        {
            get
            {
                return commandBuilder.QuoteSuffix;
            }
            set
            {
                commandBuilder.QuoteSuffix = value;
            }
        }

        /// <summary>
        /// Call this after the select text or table structure changes so the schema and the
        /// regenerated commands match again.
        /// </summary>
        public void RefreshSchema()
        {
            commandBuilder.RefreshSchema();
            ResetCommands();
        }

        private static object getFieldValue(Type type, object instance, string fieldName)
        {
            FieldInfo fieldInfo = type.GetField(fieldName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

            if (fieldInfo != null)
                return fieldInfo.GetValue(instance);

            return null;
        }

        private static object getPropertyValue(Type type, object instance, string fieldName)
        {
            // Only non-public instance properties are searched; a missing property makes
            // GetProperty return null and the call throw NullReferenceException.
            return type.GetProperty(fieldName, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(instance, null);
        }

        private static object getMethodValue(Type type, object instance, string methodName, object[] parameter)
        {
            // The overload is chosen from the runtime types of the arguments, so a null argument
            // throws here before any lookup.
            Type[] types = new Type[parameter.Length];
            for (int index = 0; index < parameter.Length; index++)
            {
                types[index] = parameter[index].GetType();
            }
            return type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.NonPublic, null, types, null).Invoke(instance, parameter);
        }

        public OleDbCommand GetUpdateCommand()
        {
            return commandBuilder.GetUpdateCommand();
        }

        public OleDbCommand GetInsertCommand(DataRow row, bool useColumnsForParameterNames)
        {
            return (OleDbCommand)getMethodValue(typeof(DbCommandBuilder), commandBuilder, "GetInsertCommand", new object[] { row, useColumnsForParameterNames });
        }

        public OleDbCommand GetUpdateCommand(DataRow row, bool useColumnsForParameterNames)
        {
            OleDbCommand command = (OleDbCommand)getMethodValue(typeof(DbCommandBuilder), commandBuilder, "GetUpdateCommand", new object[] { row, useColumnsForParameterNames });
            // Unlike the insert variant, the returned update command also gets the rebuilt WHERE
            // clause for this row.
            ReplaceWhere(command, row);
            return command;
        }

        public OleDbCommand GetInsertCommand()
        {
            return commandBuilder.GetInsertCommand();
        }
        public OleDbCommand GetDeleteCommand()
        {
            return commandBuilder.GetDeleteCommand();
        }
        public OleDbCommandBuilder InnerCommandBuilder
        {
            get
            {
                return commandBuilder;
            }
        }
    }
}
