/*
 * Loads and saves process types through the base repository. It keeps the comma-separated
 * Vorgangszugriff lists of all GBRechtegruppe rows in step. On saving, IDs of added process types
 * are appended to each list, and IDs of deleted ones are removed. It also adds a KalenderButton
 * column and converts the AuftragsübersichtAnsicht data. That data becomes lists after loading and
 * strings again during saving.
 */
using Autofac.Features.AttributeFilters;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Data;
using System.Data.OleDb;
using System.Linq;
using System.Data;
using System.Collections.Generic;

namespace VELVORA.GEObüro.DAL
{
    public class VorgangsartItemRepository : DataTableRepository
    {
        public VorgangsartItemRepository(IDbConnector connector, [KeyFilter(ViewTypes.Vorgangsart)] ISelectQuery select) : base(connector, select)
        {
            // The handler runs on every Saving event raised by the base repository.
            Saving += VorgangsartItemRepository_Saving;
        }

        private void VorgangsartItemRepository_Saving(object sender, OleDbDataAdapterEventArgs e)
        {
            //Add/Delete vorbereiten, Datenbank erst beim Speichern aktualisieren.
            var (addedIDs, deleteIDs) = GetDataChanges();
            //Vorgangszugriff(Rechte) updaten
            UpdateRechte(addedIDs, deleteIDs);
        }

        protected override void OnInitialized()
        {
            // Adding a column by name alone creates a string column in ADO.NET.
            DataTable.Columns.Add("KalenderButton");

            AuftragsübersichtAnsichtConverter.AddColumn(DataTable);

            base.OnInitialized();
        }
        protected override void OnLoaded()
        {
            AuftragsübersichtAnsichtConverter.ConvertStringToList(DataTable);

            base.OnLoaded();
        }

        protected override void OnSaving(OleDbDataAdapter adapter)
        {
            base.OnSaving(adapter);

            // The list-to-string conversion runs only after base.OnSaving has returned.
            AuftragsübersichtAnsichtConverter.ConvertFromListToString(DataTable);
        }

        private (int[] addedIDs, int[] deleteIDs) GetDataChanges()
        {
            List<int> addedIDs = new List<int>();
            List<int> deleteIDs = new List<int>();
            // Modified and unchanged rows are skipped. ADO.NET cannot read the current values of a
            // deleted row, so its ID comes from the Original version.
            foreach (DataRow dataRow in DataTable.Rows)
            {
                switch (dataRow.RowState)
                {
                    case DataRowState.Added:
                        addedIDs.Add((int)dataRow["ID"]);
                        break;
                    case DataRowState.Deleted:
                        deleteIDs.Add((int)dataRow["ID", DataRowVersion.Original]);
                        break;
                }
            }
            return (addedIDs.ToArray(), deleteIDs.ToArray());
        }

        private void UpdateRechte(int[] addedIDs, int[] deletedIDs)
        {
            // With nothing added or deleted, the rights table is neither loaded nor written.
            if (!Exist(addedIDs) && !Exist(deletedIDs)) return;

            using (OleDbDataAdapter adapter = connector.CreateDataAdapter("select ID,Vorgangszugriff from GBRechtegruppe"))
            {
                var dt = new DataTable();
                adapter.Fill(dt);
                foreach (DataRow row in dt.Rows)
                {
                    // Rows whose Vorgangszugriff is DBNull are not strings and stay untouched.
                    if (row["Vorgangszugriff"] is string vorgangszugriff)
                    {
                        row["Vorgangszugriff"] = UpdateVorgangszugriff(vorgangszugriff, addedIDs, deletedIDs);
                    }
                }
                // The command builder derives the UPDATE from the select, which includes the ID
                // column needed to identify each row. Update then writes the changed rows back.
                adapter.UpdateCommand = new OleDbCommandBuilder(adapter).GetUpdateCommand();
                adapter.Update(dt);
            }
        }

        private bool Exist(int[] addedIDs)
        {
            return addedIDs != null && addedIDs.Length != 0;
        }

        private string UpdateVorgangszugriff(string vorgangszugriff, int[] addedIDs, int[] deletedIDs)
        {
            // Deletion runs before addition. For example, "1,2,3" with deleted [2] and added [7]
            // becomes "1,3" and then "1,3,7".
            vorgangszugriff = DeleteVorgangszugriff(vorgangszugriff, deletedIDs);
            vorgangszugriff = AddVorgangszugriff(vorgangszugriff, addedIDs);
            return vorgangszugriff;
        }

        private string AddVorgangszugriff(string vorgangszugriff, int[] addedIDs)
        {
            var list = new List<string>(vorgangszugriff.Split(','));
            foreach (int id in addedIDs)
            {
                // IDs are appended without checking whether they are already listed.
                list.Add(id.ToString());
            }
            vorgangszugriff = string.Join(",", list);
            return vorgangszugriff;
        }

        private string DeleteVorgangszugriff(string vorgangszugriff, int[] deletedIDs)
        {
            var list = new List<string>(vorgangszugriff.Split(','));
            foreach (int id in deletedIDs)
            {
                // Remove drops only the first exact string match. Repeated entries of the same ID,
                // or entries with spaces, stay.
                list.Remove(id.ToString());
            }
            vorgangszugriff = string.Join(",", list);
            return vorgangszugriff;
        }
    }
}
