/*
 * Loads the rows selected by LadungenQuery into a DataTable and, once loading finishes, reshapes
 * that table for display. Each row PersonIsFilled accepts becomes three rows for Beide, Person_1
 * and Person_2. Each row also gets a space-joined list of all address types of its address. Rows
 * matching the preselected addresses and remarks are marked in Send. OnLoaded runs these steps in
 * a fixed order: the ID column must be unique and auto-numbered before rows are copied, and Person
 * must be writable before it is overwritten.
 */
using System.Data;
using VELVORA.Core;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.VorOrtTermin.Contracts;
using System.Linq;

namespace VELVORA.GEObüro.VorOrtTermin.DAL
{
	public class LadungenRepository : DataRowItemRepository<LadungenItem, ILadungenItem>
    {
        /// <summary>
        /// Parallel arrays: selBemerkungen[i] belongs to selAdressen[i], so selBemerkungen must be
        /// at least as long as selAdressen.
        /// </summary>
        private readonly int[] selAdressen;
        private readonly string[] selBemerkungen;

        public LadungenRepository(IDbConnector connector, LadungenQuery query, int[] selAdressen,string[] selBemerkungen) : base(connector, query)
        {
            this.selAdressen = selAdressen;
            this.selBemerkungen = selBemerkungen;
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();

            // Each column is added with the default string type, and only if the query did not
            // already return it.
            AddColumn("Send");
            AddColumn("Adresstypen");

            ConfigureIdColumn();
            ConfigurePersonColumn();

            AddPeopleRows();
            FillAdresstypenColumn();

            CalculateVersendenAnStatus();
        }

        private void AddPeopleRows()
        {
            // The matching rows are collected into a list first, because AddPersonRows inserts
            // rows into the same table during the loop.
            var itemsWithPerson = DataTable.AsEnumerable().Where(row => PersonIsFilled(row)).ToList();

            foreach (var row in itemsWithPerson)
            {
                AddPersonRows(row);
            }
            // AcceptChanges marks the inserted rows and the changed Person values as unchanged, so
            // they do not count as pending additions or modifications.
            DataTable.AcceptChanges();

            // Only the default view is sorted by the type's Sortierung; the table's own order
            // keeps each copy next to its source row.
            DataTable.DefaultView.Sort = "_sortierung";
        }

        /// <summary>
        /// For a source row at index 4, a Beide copy goes to 4 and a Person_1 copy goes to 5. The
        /// source row moves to 6 and becomes Person_2.
        /// </summary>
        private void AddPersonRows(DataRow row)
        {
            var rowIndex = DataTable.Rows.IndexOf(row);

            SetPersonInsertNewRowAtIndex(row, rowIndex, GrenzterminPerson.Beide);
            rowIndex++;
            SetPersonInsertNewRowAtIndex(row, rowIndex, GrenzterminPerson.Person_1);
            SetPersonToRow(row, GrenzterminPerson.Person_2);
        }

        private void SetPersonInsertNewRowAtIndex(DataRow row, int rowIndex, GrenzterminPerson person)
        {
            var newRow = CopyRowToNewRow(row);
            SetPersonToRow(newRow, person);

            DataTable.Rows.InsertAt(newRow, rowIndex);
        }

        private DataRow CopyRowToNewRow(DataRow row)
        {
            // NewRow draws the next auto-increment ID (-1, then -2, and so on). It is kept because
            // copying ItemArray overwrites ID with the source row's value, which would clash with
            // the unique constraint on insert.
            var newRow = DataTable.NewRow();
            var id = GetRowId(newRow);

            newRow.ItemArray = (object[])row.ItemArray.Clone();
            SetIdToRow(newRow, id);
            return newRow;
        }

        private bool PersonIsFilled(DataRow row)
        {
            return 1.Equals(row["Person"]);
        }

        private void ConfigureIdColumn()
        {
            var col = GetColumn("ID");
            // A seed and step of -1 give inserted rows negative IDs, which cannot meet the
            // positive ROW_NUMBER IDs returned by the query.
            col.AutoIncrement = true;
            col.AutoIncrementStep = -1;
            col.AutoIncrementSeed = -1;
            col.Unique = true;
        }
        private void ConfigurePersonColumn()
        {
            DataColumn col = GetColumn("Person");
            // Made writable so SetPersonToRow can overwrite the value on both copies and source
            // rows.
            col.ReadOnly = false;
        }

        private void CalculateVersendenAnStatus()
        {
            // Without preselected addresses no row is marked.
            if (IsSelectedAdressenEmpty())
            {
                return;
            }
            for (int i = 0; i < selAdressen.Length; i++)
            {
                var adr = selAdressen[i];
                var bem = selBemerkungen[i];

                // Only the first row in table order matching an address and remark pair is marked;
                // then the search moves on to the next pair.
                foreach (DataRow row in DataTable.Rows)
                {
                    if (RowContainsAdresse(adr, row) && RowContainsBemerkungOrIsEmpty(bem, row))
                    {
                        SetVersendenAnToRow(row,true);
                        break;
                    }
                }
            }
        }

        private bool RowContainsAdresse(int adr, DataRow row)
        {
            return (int)row["#Adresse"] == adr;
        }
        private bool RowContainsBemerkungOrIsEmpty(string bem, DataRow row)
        {
            // && binds tighter than ||. A row matches when its Person value is 0 and the remark is
            // empty, or when the remark contains "Person " followed by the row's Person value;
            // remark "Person 2" matches Person 2.
            return (int)row["Person"] == 0 && bem == string.Empty || bem.Contains($"Person {row["Person"]?.ToString()}");
        }

        private bool IsSelectedAdressenEmpty()
        {
            return selAdressen == null || selAdressen.Length == 0;
        }

        private void AddColumn(string name)
        {
            if (!DataTable.Columns.Contains(name))
            {
                DataTable.Columns.Add(name);
            }
        }
        private DataColumn GetColumn(string name)
        {
            return DataTable.Columns[name];
        }

        private void FillAdresstypenColumn()
        {
            var dict = GetAdressIdToAdressTypDictionary();
            FillAdressGroupColumnsWithDictionary(dict);
        }
        private System.Collections.Generic.Dictionary<int, string> GetAdressIdToAdressTypDictionary()
        {
            // Groups rows by address and joins each address's distinct Adresstyp names with
            // spaces; an address seen with types A, B and A gets "A B".
            return DataTable.AsEnumerable()
                                .GroupBy(row => row.Field<int>("#Adresse"))
                                .Select(g => new
                                {
                                    Adresse = g.Key,
                                    Adresstypen = g.Select(i => i.Field<string>("Adresstyp")).Distinct()
                                })
                                .ToDictionary(g => g.Adresse, l => string.Join(" ", l.Adresstypen));
        }
        private void FillAdressGroupColumnsWithDictionary(System.Collections.Generic.Dictionary<int, string> dict)
        {
            // Every row, the person copies included, receives the type list of its address.
            foreach (var row in DataTable.Rows)
            {
                var adressId = GetAdressId((DataRow)row);
                if (dict.TryGetValue(adressId, out var groupEntry))
                {
                    SetAdressTypentoRow((DataRow)row, groupEntry);
                }
            }
        }
        private int GetAdressId(DataRow row) => (int)row["#Adresse"];

        private void SetAdressTypentoRow(DataRow row, string adressTypen)
        {
            row["Adresstypen"] = adressTypen;
        }
        private void SetVersendenAnToRow(DataRow row, bool send)
        {
            row["Send"] = send;
        }

        private void SetPersonToRow(DataRow row, GrenzterminPerson person)
        {
            row["Person"] = (int)person;
        }

        private void SetIdToRow(DataRow row, long id)
        {
            row["ID"] = id;
        }

        private long GetRowId(DataRow row)
        {
            return (long)row["ID"];
        }

    }
}
