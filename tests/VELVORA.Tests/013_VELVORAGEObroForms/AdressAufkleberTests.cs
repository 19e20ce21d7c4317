/*
 * Drives the address-label command with a stub selection and a generator stub that records the ids
 * it receives. For a DataTable, the ids come from the _Adresse column and a repeated id is passed
 * once. For an object list, they come from a property matched whatever its case, and a row without
 * an id is left out.
 */
using System;
using System.Data;
using System.Linq;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Forms.Behaviors;
using Xunit;

namespace VELVORA.Tests.GEObueroForms
{
    /// <summary>
    /// The address label command collects the address ids of the selected rows from the first
    /// address column of the list.
    /// </summary>
    public class AdressAufkleberTests
    {
        /// <summary>
        /// Answers every selection query with Rows, so the command sees exactly the rows the test
        /// sets.
        /// </summary>
        private class Auswahl : ISelectableRows
        {
            public object[] Rows = new object[0];
            public bool MultiSelect { get; set; } = true;
            public object[] SelectedRows => Rows;
            public bool ExistSelectedRows() => Rows.Length > 0;
            public object[] GetSelectedRows() => Rows;
            public void ResetSelection_() { }
            public void SelectAll() { }
            public object GetFocusedRow() => Rows.FirstOrDefault();
        }

        private class Generator : IAdressAufkleberGenerator
        {
            public int[] Ids;
            public bool ExistAdressaufkleber() => true;
            public void Generate(int[] ids) => Ids = ids;
            public void Stop() { }
        }

        private class Zeile
        {
            public string Name { get; set; }
            public int? _adresse { get; set; }
        }

        [Fact]
        public void ATableGivesEachAddressOfThePreferredColumnOnce()
        {
            var table = new DataTable();
            table.Columns.Add("#Adresse", typeof(int));
            table.Columns.Add("_Adresse", typeof(int));
            // #Adresse holds 1, 2 and 3, and _Adresse holds 7, 7 and 9. The result 7, 9 shows that
            // _Adresse wins over #Adresse and that 7 is passed once.
            var auswahl = new Auswahl { Rows = new object[] { table.Rows.Add(1, 7), table.Rows.Add(2, 7), table.Rows.Add(3, 9) } };
            var generator = new Generator();

            var command = AdressAufkleberErstellen.CreateCommand(_ => auswahl, generator, null);
            command.Execute(table);

            Assert.Equal(new[] { 7, 9 }, generator.Ids);
            // When the only selected row has no _Adresse value, the command is not offered, even
            // though #Adresse still holds 3.
            table.Rows[2]["_Adresse"] = DBNull.Value;
            auswahl.Rows = new object[] { table.Rows[2] };
            Assert.False(command.CanExecute(table));
        }

        [Fact]
        public void AListGivesTheIdsOfItsAddressPropertyWhateverItsCase()
        {
            var liste = new[] { new Zeile { _adresse = 4 }, new Zeile { _adresse = 4 }, new Zeile() };
            var generator = new Generator();

            AdressAufkleberErstellen.CreateCommand(_ => new Auswahl { Rows = liste }, generator, null).Execute(liste);

            // Unlike the table case, the repeated 4 stays twice, and the row whose _adresse is
            // null adds nothing.
            Assert.Equal(new[] { 4, 4 }, generator.Ids);
        }
    }
}
