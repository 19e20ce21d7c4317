using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data.Extensions;
using VELVORA.Core.Data.Queries;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace VELVORA.Core.Data
{
    /// <summary>
    /// Loads the result of a select into a DataTable through the connector and writes the changed
    /// rows back with commands that a CommandBuilder derives from the same select.
    /// </summary>
    public class DataTableRepository : IDataTableRepository, INotifyPropertyChanged
    {
        protected readonly IDbConnector connector;
        protected readonly ISelectQuery query;
        protected DataTable dataTable;

        private object dataSource;
        private CommandBuilder commandBuilder;
        private bool readUncommited;
        private bool loadWithSchema = true;
        private bool loadDefaultValues = true;
        private bool autoDefaultValues;
        private bool initialized;

        public event PropertyChangedEventHandler PropertyChanged;
        public event EventHandler Loaded;
        public event EventHandler Saved;
        public event EventHandler Initialized;
        public event EventHandler<OleDbDataAdapterEventArgs> Saving;

        /// <summary>
        /// Raised for every adapter created for a load or a save.
        /// </summary>
        public event EventHandler<OleDbDataAdapterEventArgs> AdapterCreated;

        /// <summary>
        /// When handled, decides for each row whether it counts as changed and is saved.
        /// </summary>
        public event Func<DataRow, bool> ContainsChangedData;

        public DataTableRepository(IDbConnector connector, string select)
            : this(connector, new SelectQuery(select))
        {
        }

        public DataTableRepository(IDbConnector connector, ISelectQuery query)
        {
            this.connector = connector;
            this.query = query;
            dataTable = new DataTable();
            dataSet = new DataSet();
            dataSet.Tables.Add(dataTable);
            InitEvents();
        }

        public ISelectQuery Query => query;

        public DataTable DataTable => dataTable;

        /// <summary>
        /// The set that holds the table. Setting another set moves the table into it, so that the
        /// tables of several repositories can stand in one set.
        /// </summary>
        public DataSet DataSet
        {
            get => dataSet;
            set
            {
                dataSet.Tables.Remove(dataTable);
                dataSet = value;
                dataSet.Tables.Add(dataTable);
            }
        }

        private DataSet dataSet;

        /// <summary>
        /// The table that QueryParser reads from the table select, or else from the select; it names
        /// the DataTable.
        /// </summary>
        public string TableName
        {
            get
            {
                var name = QueryParser.GetTableNameFromSelect(query.TableSelect ?? query.Select);
                return string.IsNullOrEmpty(name) ? "Table" : name;
            }
        }

        /// <summary>
        /// The loaded DataTable; null until the first load.
        /// </summary>
        public object DataSource
        {
            get => dataSource;
            protected set => Set(ref dataSource, value, PropertyChangeArgs.DataSource);
        }

        /// <summary>
        /// The command builder of the last save.
        /// </summary>
        public CommandBuilder CommandBuilder
        {
            get => commandBuilder;
            private set => Set(ref commandBuilder, value, PropertyChangeArgs.CommandBuilder);
        }

        public bool ReadUncommited
        {
            get => readUncommited;
            set => Set(ref readUncommited, value, PropertyChangeArgs.ReadUncommited);
        }

        /// <summary>
        /// Reads keys, lengths and identity columns of the table before the first load.
        /// </summary>
        public bool LoadWithSchema
        {
            get => loadWithSchema;
            set => Set(ref loadWithSchema, value, PropertyChangeArgs.LoadWithSchema);
        }

        /// <summary>
        /// Takes the constant column defaults of the database table as defaults of the columns.
        /// </summary>
        public bool LoadDefaultValues
        {
            get => loadDefaultValues;
            set => Set(ref loadDefaultValues, value, PropertyChangeArgs.LoadDefaultValues);
        }

        /// <summary>
        /// Makes each value entered into a row the default of its column for the next new row,
        /// unless SetDefaultValue has handled the column.
        /// </summary>
        public bool AutoDefaultValues
        {
            get => autoDefaultValues;
            set => Set(ref autoDefaultValues, value, PropertyChangeArgs.AutoDefaultValues);
        }

        /// <summary>
        /// Called with AutoDefaultValues for each changed value; returning true means the column
        /// was handled and its default stays as it is.
        /// </summary>
        public Func<DataRow, DataColumn, bool> SetDefaultValue { get; set; }

        /// <summary>
        /// Columns made read-only after the first load.
        /// </summary>
        public List<string> ReadOnlyColumnNames { get; } = new List<string>();

        public IDbConnectorTransaction CreateTransaction()
        {
            return new DbConnectorTransaction(connector);
        }

        /// <summary>
        /// Clears the table and fills it again. The first load also reads the schema and raises
        /// Initialized.
        /// </summary>
        public void Load()
        {
            var initialize = !initialized;
            using (var adapter = CreateDataAdapter())
            {
                var connection = adapter.SelectCommand.Connection;
                try
                {
                    dataTable.Clear();
                    if (initialize && LoadWithSchema)
                    {
                        adapter.FillSchema(dataTable, SchemaType.Source);
                    }
                    if (ReadUncommited)
                    {
                        connection.SetIsolationLevelToReadWithNoLock();
                    }
                    adapter.Fill(dataTable);
                    if (ReadUncommited)
                    {
                        connection.SetIsolationLevelReadCommitted();
                    }
                    if (initialize)
                    {
                        InitColumns(adapter.SelectCommand);
                    }
                }
                finally
                {
                    CloseConnection(connection);
                }
            }
            if (initialize)
            {
                initialized = true;
                OnInitialized();
            }
            DataSource = dataTable;
            OnLoaded();
        }

        /// <summary>
        /// Saves the rows that count as changed in one transaction.
        /// </summary>
        public void Save()
        {
            using (var transaction = CreateTransaction())
            using (var adapter = CreateDataAdapter())
            {
                adapter.RowUpdated += OnRowUpdated;
                CommandBuilder = CreateCommandBuilder(adapter);
                OnSaving(adapter);
                var rows = dataTable.Rows.Cast<DataRow>().Where(IsRowChanged).ToArray();
                if (rows.Length > 0)
                {
                    adapter.Update(rows);
                }
                AfterUpdate();
                transaction.Commit();
            }
            OnSaved();
        }

        public bool HasChanges()
        {
            return HasChangesIntern();
        }

        public void AcceptChanges()
        {
            dataTable.AcceptChanges();
        }

        public void RejectChanges()
        {
            dataTable.RejectChanges();
        }

        public bool HasErrors()
        {
            return dataTable.HasErrors;
        }

        public void ResetErrors()
        {
            foreach (var row in dataTable.GetErrors())
            {
                row.ClearErrors();
            }
        }

        public void MarkAllRowsDeleted()
        {
            foreach (var row in dataTable.GetActiveRows())
            {
                row.Delete();
            }
        }

        /// <summary>
        /// The index of the row whose primary key equals id, or -1.
        /// </summary>
        public int GetKeyIndexOf(string id)
        {
            var key = dataTable.PrimaryKey.FirstOrDefault();
            if (key == null)
            {
                return -1;
            }
            var row = dataTable.Rows.Find(Convert.ChangeType(id, key.DataType));
            return row == null ? -1 : dataTable.Rows.IndexOf(row);
        }

        protected virtual bool HasChangesIntern()
        {
            return dataTable.Rows.Cast<DataRow>().Any(IsRowChanged);
        }

        protected virtual bool IsRowChanged(DataRow row)
        {
            if (ContainsChangedData != null)
            {
                return ContainsChangedData(row);
            }
            return row.RowState != DataRowState.Unchanged;
        }

        protected virtual CommandBuilder CreateCommandBuilder(OleDbDataAdapter adapter)
        {
            return new CommandBuilder(adapter);
        }

        /// <summary>
        /// Called by the constructor. Switches on the row error handling of saves.
        /// </summary>
        protected virtual void InitEvents()
        {
            new RowErrorHandler(this);
            dataTable.ColumnChanged += OnColumnChanged;
        }

        protected virtual void OnAdapterCreated(OleDbDataAdapter adapter)
        {
            AdapterCreated?.Invoke(this, new OleDbDataAdapterEventArgs(adapter));
        }

        protected virtual void OnInitialized()
        {
            Initialized?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnLoaded()
        {
            Loaded?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnSaving(OleDbDataAdapter adapter)
        {
            Saving?.Invoke(this, new OleDbDataAdapterEventArgs(adapter));
        }

        /// <summary>
        /// Called after the rows were written, inside the transaction of the save.
        /// </summary>
        protected virtual void AfterUpdate()
        {
        }

        protected virtual void OnSaved()
        {
            Saved?.Invoke(this, EventArgs.Empty);
        }

        protected void NotifyOfPropertyChange<T>(Expression<Func<T>> property)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(((MemberExpression)property.Body).Member.Name));
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, e);
        }

        private void Set<T>(ref T field, T value, PropertyChangedEventArgs e)
        {
            if (Equals(field, value))
            {
                return;
            }
            field = value;
            OnPropertyChanged(e);
        }

        private OleDbDataAdapter CreateDataAdapter()
        {
            var adapter = connector.CreateDataAdapter(query.Select, null, null, query.Parameters);
            OnAdapterCreated(adapter);
            return adapter;
        }

        /// <summary>
        /// A connection outside a transaction belongs to this load alone.
        /// </summary>
        private void CloseConnection(OleDbConnection connection)
        {
            if (!connector.ExistTransaction())
            {
                connection.Dispose();
            }
        }

        /// <summary>
        /// New rows count their identity keys down from -1, so they never meet a stored key before
        /// the database assigns the real one.
        /// </summary>
        private void InitColumns(OleDbCommand select)
        {
            dataTable.TableName = TableName;
            foreach (var column in dataTable.Columns.Cast<DataColumn>().Where(c => c.AutoIncrement))
            {
                column.AutoIncrementSeed = -1;
                column.AutoIncrementStep = -1;
            }
            foreach (var name in ReadOnlyColumnNames.Where(dataTable.Columns.Contains))
            {
                dataTable.Columns[name].ReadOnly = true;
            }
            if (LoadDefaultValues)
            {
                SetDatabaseDefaults(select);
            }
        }

        /// <summary>
        /// Each column takes the default of the table column it is read from, as the schema of the
        /// select names it.
        /// </summary>
        private void SetDatabaseDefaults(OleDbCommand select)
        {
            DataTable schema;
            using (var reader = select.ExecuteReader(CommandBehavior.SchemaOnly | CommandBehavior.KeyInfo))
            {
                schema = reader.GetSchemaTable();
            }
            var sql = "SELECT COLUMN_NAME, COLUMN_DEFAULT FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME=? AND COLUMN_DEFAULT IS NOT NULL";
            foreach (var table in schema.Rows.Cast<DataRow>().GroupBy(r => r["BaseTableName"] as string).Where(g => g.Key != null))
            {
                var defaults = new DataTable();
                using (var adapter = connector.CreateDataAdapter(sql, null, select.Connection, new object[] { table.Key }))
                {
                    adapter.Fill(defaults);
                }
                foreach (var field in table)
                {
                    var column = dataTable.Columns[(string)field["ColumnName"]];
                    var text = defaults.Rows.Cast<DataRow>().FirstOrDefault(d => string.Equals((string)d[0], field["BaseColumnName"] as string, StringComparison.OrdinalIgnoreCase))?[1] as string;
                    var value = text == null ? null : ParseDefault(text);
                    if (column != null && !column.AutoIncrement && value != null)
                    {
                        column.DefaultValue = Convert.ChangeType(value, column.DataType, System.Globalization.CultureInfo.InvariantCulture);
                    }
                }
            }
        }

        /// <summary>
        /// Reads a constant such as "((0))" or "('abc')"; an expression like "(getdate())" gives null.
        /// </summary>
        private static string ParseDefault(string text)
        {
            text = text.Trim('(', ')');
            if (text.StartsWith("N'"))
            {
                text = text.Substring(1);
            }
            if (text.Length >= 2 && text.StartsWith("'") && text.EndsWith("'"))
            {
                return text.Substring(1, text.Length - 2).Replace("''", "'");
            }
            return decimal.TryParse(text, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out _) ? text : null;
        }

        private void OnColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            if (!AutoDefaultValues || e.Column.AutoIncrement || e.Column.ReadOnly)
            {
                return;
            }
            if (SetDefaultValue == null || !SetDefaultValue(e.Row, e.Column))
            {
                e.Column.DefaultValue = e.Row[e.Column];
            }
        }

        private void OnRowUpdated(object sender, OleDbRowUpdatedEventArgs e)
        {
            if (e.StatementType != StatementType.Insert || e.Status != UpdateStatus.Continue)
            {
                return;
            }
            var column = dataTable.PrimaryKey.FirstOrDefault(c => c.AutoIncrement);
            if (column == null)
            {
                return;
            }
            using (var command = new OleDbCommand("SELECT @@IDENTITY", e.Command.Connection, e.Command.Transaction))
            {
                var readOnly = column.ReadOnly;
                column.ReadOnly = false;
                e.Row[column] = Convert.ChangeType(command.ExecuteScalar(), column.DataType);
                column.ReadOnly = readOnly;
            }
        }
    }
}
