/*
 * Data-row repository for users. It gives the controller and the verifier queries and edits on the
 * shared DataTable. It counts active web-app users, resets passwords, returns upper-cased distinct
 * Kurznamen and Namen of rows that are not deleted, blocks users missing from the directory, and
 * appends rows built from directory data. Column length limits come from the table schema, with
 * fallbacks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.DAL;

namespace VELVORA.GEObüro.GBBenutzer
{
    public class BenutzerRepository : DataRowItemRepository<BenutzerItem, IBenutzerItem>
    {
        public BenutzerRepository(IDbConnector connector, BenutzerQuery query) : base(connector, query)
        {
        }

        public int GetAnzahlMobileBenutzer()
        {
            int count = 0;
            var benutzerListe = ToBindingList();

            foreach (var item in benutzerListe)
            {
                if (IsRowGEObüroMobileAndNotGesperrt(item))
                    count++;
            }

            return count;
        }

        private bool IsRowGEObüroMobileAndNotGesperrt(IBenutzerItem item)
        {
            // Only web-app users count. A null Gesperrt counts as not blocked.
            if (item.WepApp)
                return !item.Gesperrt.GetValueOrDefault();

            return false;
        }

        //schnittstelle: viewmodel => controller => repository (rows der grids)
        public int ResetPasswords(object[] items)
        {
            // Each element must be an IBenutzerItem, otherwise the foreach cast throws. The
            // returned value is items.Length, not a count of changed rows.
            foreach (IBenutzerItem u in items)
            {
                u.ResetPassword();
            }

            return items.Length;
        }

        //schnittstelle: controller => repository (liste von namen und kurznamen
        public List<string> GetDistinctKurznamen() => ToBindingList()
            .Where(item => item.Row.RowState != DataRowState.Deleted)
            .Select(item => item.Kurzname.ToUpper())
            .Distinct().ToList();

        /// <summary>
        /// Deleted rows are left out so their names are not treated as taken. Upper-casing lets
        /// callers compare without regard to case.
        /// </summary>
        public List<string> GetDistinctNamen() => ToBindingList()
            .Where(item => item.Row.RowState != DataRowState.Deleted)
            .Select(item => item.Name.ToUpper())
            .Distinct().ToList();

        public void SetNotActiveDirectoryUsersAsGesperrt(List<string> adBenutzer)
        {
            foreach (var item in ToBindingList())
            {
                // Deleted rows are skipped. Users found in the directory are left as they are, so
                // a blocked user is never unblocked here.
                if (RowIsNotDeleted(item) && IsNotAnActiveDirectoryUser(adBenutzer, item))
                    item.Gesperrt = true;
            }
        }

        /// <summary>
        /// Checks the user's Name against the directory account names.
        /// </summary>
        private bool IsNotAnActiveDirectoryUser(List<string> adBenutzer, IBenutzerItem item)
        {
            // Case-insensitive match of Name against the directory account names.
            return !adBenutzer.Contains(item.Name, StringComparer.CurrentCultureIgnoreCase);
        }

        private bool RowIsNotDeleted(IBenutzerItem item)
        {
            return item.Row.RowState != DataRowState.Deleted;
        }

        // schnittstelle: controller => funktion neuer user
        public void CreateNewUser(string kurzname, string name, string unterschrift, int rechtegruppe)
        {
            // The row is created from the table schema, filled while still detached, and only then
            // added to the table.
            var item = CreateNewRow();
            SetDataToNewItem(item, kurzname, name, unterschrift, rechtegruppe);
            AddNewRowToDataTable(item);
        }

        private void AddNewRowToDataTable(BenutzerItem newItem)
        {
            DataTable.Rows.Add(newItem.Row);
        }

        private void SetDataToNewItem(BenutzerItem newItem, string? kurzname, string? name, string? unterschrift, int rechtegruppe)
        {
            newItem.Kurzname = kurzname;
            newItem.Name = name;
            // A null signature leaves the column at its default.
            if (unterschrift != null)
            {
                newItem.Unterschrift = unterschrift;
            }
            newItem.RechtegruppeId = rechtegruppe;
        }

        private BenutzerItem CreateNewRow()
        {
            var newRow = DataTable.NewRow();
            return new BenutzerItem(newRow);
        }

        public int GetMaxUnterschriftLength()
        {
            var column = GetColumn("Unterschrift");
            // The fallback of 50 applies only when the column does not exist. An existing column's
            // MaxLength is returned unchanged.
            return column?.MaxLength ?? 50;
        }

        public int GetMaxKurznamenLength()
        {
            var column = GetColumn("Kurzname");
            // Same rule as above, with a fallback of 4.
            return column?.MaxLength ?? 4;
        }

        private DataColumn? GetColumn(string columnName)
        {
            if (!DataTable.Columns.Contains(columnName))
                return null;

            return DataTable.Columns[columnName];
        }

        public void BeginActiveDirectoryExchange()
        {
            // Clears the binding for the duration of the bulk changes. EndActiveDirectoryExchange
            // sets it back to DataTable.
            DataSource = null;
        }

        public void EndActiveDirectoryExchange()
        {
            DataSource = DataTable;
        }

    }
}
