/*
 * Tests DataRowItem, which exposes a DataRow's columns as typed properties, together with the
 * repository that owns the table. CreateRepository fills the repository's DataTable in memory with
 * two accepted rows. Items wraps the live rows as a binding list through the repository's manager,
 * so every property set writes straight into a row the repository sees. The tests cover deleted
 * rows, change tracking through edit, add and remove, refused values kept as column errors, and
 * entered values carried into new rows.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Data.Extensions;
using Xunit;

namespace VELVORA.Tests.CoreData
{
    public class DataRowItemTests
    {
        public interface IKontoItem : IDataRow
        {
            string Name { get; set; }
            int? KontoId { get; set; }
        }

        public class KontoItem : DataRowItem, IKontoItem
        {
            public KontoItem(DataRow row) : base(row) { }

            /// <summary>
            /// With no column name given, the value goes to the column named like the property;
            /// setting Name writes the Name column, as a test below checks.
            /// </summary>
            public string Name { get => GetValue<string>(); set => SetValue(value); }

            /// <summary>
            /// KontoId maps to the differently named #Konto column, and a DBNull cell reads back as
            /// null.
            /// </summary>
            public int? KontoId { get => GetValue<int?>("#Konto"); set => SetValue("#Konto", value); }
        }

        /// <summary>
        /// A repository whose table is filled in memory instead of from a database.
        /// </summary>
        private static DataRowItemRepository<KontoItem, IKontoItem> CreateRepository()
        {
            var repository = new DataRowItemRepository<KontoItem, IKontoItem>(new DummyDbConnector(), "SELECT * FROM GBKonto");
            var table = repository.DataTable;
            table.Columns.Add("ID", typeof(int));
            // MaxLength 10 makes a longer name a refused value, which the error test relies on.
            table.Columns.Add("Name", typeof(string)).MaxLength = 10;
            table.Columns.Add("#Konto", typeof(int));
            table.Rows.Add(1, "Kasse", DBNull.Value);
            table.Rows.Add(2, "Bank", 1200);
            // AcceptChanges turns the filled rows Unchanged, so HasChanges starts out false.
            table.AcceptChanges();
            return repository;
        }

        /// <summary>
        /// The items as the repository makes them after a load.
        /// </summary>
        private static BindingList<IKontoItem> Items(DataRowItemRepository<KontoItem, IKontoItem> repository) =>
            repository.DataTable.ToBindingList<IKontoItem, KontoItem>(repository.Manager);

        [Fact]
        public void Items_LeaveOutDeletedRows()
        {
            var repository = CreateRepository();
            // Delete only marks the row Deleted and leaves it in the table; Items skips it.
            repository.DataTable.Rows[0].Delete();

            Assert.Equal(new[] { "Bank" }, Items(repository).Select(item => item.Name));
        }

        [Fact]
        public void Items_ReadAndWriteTheirRowsAndTheRepositoryTracksTheChanges()
        {
            var repository = CreateRepository();
            var items = Items(repository);

            Assert.Null(items[0].KontoId);
            Assert.Equal(1200, items[1].KontoId);
            Assert.False(repository.HasChanges());

            items[0].Name = "Hauptkasse";
            Assert.Equal("Hauptkasse", repository.DataTable.Rows[0]["Name"]);
            Assert.Equal(DataRowState.Modified, items[0].Row.RowState);

            // AddNew adds a row to the repository's table; EndNew commits it as Added, which makes
            // three rows.
            var added = (IKontoItem)items.AddNew();
            added.KontoId = 1800;
            items.EndNew(items.IndexOf(added));
            Assert.Equal(DataRowState.Added, added.Row.RowState);
            Assert.Equal(3, repository.DataTable.Rows.Count);

            // Removing an item marks its row Deleted instead of dropping it, so index 1 still
            // holds that row.
            items.Remove(items[1]);
            Assert.Equal(DataRowState.Deleted, repository.DataTable.Rows[1].RowState);

            Assert.True(repository.HasChanges());
            // A single RejectChanges undoes the edit, the add and the delete together.
            repository.RejectChanges();
            Assert.False(repository.HasChanges());
        }

        [Fact]
        public void SetValue_KeepsARefusedValueAsColumnErrorOfTheRepository()
        {
            var repository = CreateRepository();
            var item = Items(repository)[0];

            // This name has 19 characters, more than the MaxLength of 10.
            item.Name = "viel zu langer Name";

            // The row keeps its old value, and the error is stored for the column, where
            // IDataErrorInfo reads it.
            Assert.Equal("Kasse", item.Name);
            Assert.True(repository.HasErrors());
            Assert.False(string.IsNullOrEmpty(((IDataErrorInfo)item)["Name"]));
            repository.ResetErrors();
            Assert.False(repository.HasErrors());
        }

        [Fact]
        public void AutoDefaultValues_CarryAnEnteredValueToTheNextNewRowUnlessHandled()
        {
            var repository = CreateRepository();
            repository.AutoDefaultValues = true;
            // SetDefaultValue returns true for Name, which marks that column as handled. Only
            // KontoId's last entered value, 1300, is carried into the new row.
            repository.SetDefaultValue = (row, column) => column.ColumnName == "Name";
            var items = Items(repository);

            items[1].KontoId = 1300;
            items[1].Name = "Postbank";
            var added = (IKontoItem)items.AddNew();

            Assert.Equal(1300, added.KontoId);
            Assert.Null(added.Name);
        }
    }
}
