/*
 * Manages user rows held in a DataTable through the inherited item repository. It counts mobile
 * users who are not blocked, lists distinct upper-cased short names and names, resets passwords,
 * and adds new rows. It also blocks users missing from a supplied directory list and reports
 * column length limits. BeginActiveDirectoryExchange and EndActiveDirectoryExchange are meant as a
 * pair: the first clears DataSource and the second assigns the same DataTable back.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.DAL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace VELVORA.GEObüro.GBBenutzer
{
    public class BenutzerRepository : DataRowItemRepository<BenutzerItem, IBenutzerItem>
    {
        public BenutzerRepository(IDbConnector connector, BenutzerQuery query) : base(connector, query) { }

        /// <summary>
        /// Counts only items with WepApp set and Gesperrt clear; an empty result set gives 0.
        /// </summary>
        public int GetAnzahlMobileBenutzer()
        {
            int anzahl = 0;
            foreach (var item in GetItems(null))
            {
                if (IsRowGEObüroMobileAndNotGesperrt(item))
                {
                    anzahl++;
                }
            }

            return anzahl;
        }

        private bool IsRowGEObüroMobileAndNotGesperrt(IBenutzerItem item)
        {
            return item.WepApp && !item.Gesperrt;
        }

        public int ResetPasswords(object[] items)
        {
            // The foreach casts each element to IBenutzerItem, so an element of another type
            // throws InvalidCastException before later items are reset.
            foreach (IBenutzerItem item in items)
            {
                item.ResetPassword();
            }

            // Returns the array length rather than a count of successful resets.
            return items.Length;
        }

        public List<string> GetDistinctKurznamen()
        {
            // Deleted rows are skipped before Kurzname is read, and upper-casing folds case, so
            // "ab" and "AB" yield one entry "AB".
            return GetItems(null).Where(item => item.Row.RowState != DataRowState.Deleted).Select(item => item.Kurzname.ToUpper()).Distinct().ToList();
        }

        public List<string> GetDistinctNamen()
        {
            return GetItems(null).Where(item => item.Row.RowState != DataRowState.Deleted).Select(item => item.Name.ToUpper()).Distinct().ToList();
        }

        public void SetNotActiveDirectoryUsersAsGesperrt(List<string> adBenutzer)
        {
            foreach (var item in GetItems(null))
            {
                // The deleted check runs first, so deleted rows are never compared or blocked.
                if (RowIsNotDeleted(item) && IsNotAnActiveDirectoryUser(adBenutzer, item))
                {
                    item.Gesperrt = true;
                }
            }
        }

        private bool IsNotAnActiveDirectoryUser(List<string> adBenutzer, IBenutzerItem item)
        {
            // Case-insensitive match of Name against the directory account names. An empty
            // list blocks every row that is not deleted.
            return !adBenutzer.Contains(item.Name, StringComparer.CurrentCultureIgnoreCase);
        }

        private bool RowIsNotDeleted(IBenutzerItem item)
        {
            return item.Row.RowState != DataRowState.Deleted;
        }

        public void CreateNewUser(string kurzname, string name, string unterschrift, int rechtegruppe)
        {
            // NewRow gives a detached row with the table's schema, so it only becomes part of the
            // table once it is added to Rows after its fields are set.
            BenutzerItem newItem = CreateNewRow();
            SetDataToNewItem(newItem, kurzname, name, unterschrift, rechtegruppe);
            AddNewRowToDataTable(newItem);
        }

        private void AddNewRowToDataTable(BenutzerItem newItem)
        {
            DataTable.Rows.Add(newItem.Row);
        }

        private void SetDataToNewItem(BenutzerItem newItem, string kurzname, string name, string unterschrift, int rechtegruppe)
        {
            newItem.Kurzname = kurzname;
            newItem.Name = name;
            // A null signature leaves the column at whatever value the new row started with.
            if (unterschrift != null)
            {
                newItem.Unterschrift = unterschrift;
            }

            newItem.RechtegruppeId = rechtegruppe;
        }

        private BenutzerItem CreateNewRow()
        {
            return new BenutzerItem(DataTable.NewRow());
        }

        public int GetMaxUnterschriftLength()
        {
            // The fallback 50 applies only when the column is absent; an existing column with no
            // limit reports DataColumn's default MaxLength of -1.
            return GetColumn("Unterschrift")?.MaxLength ?? 50;
        }

        public int GetMaxKurznamenLength()
        {
            return GetColumn("Kurzname")?.MaxLength ?? 4;
        }

        private DataColumn GetColumn(string columnName)
        {
            if (!DataTable.Columns.Contains(columnName))
            {
                return null;
            }

            return DataTable.Columns[columnName];
        }

        public void BeginActiveDirectoryExchange()
        {
            // DataSource stays null until EndActiveDirectoryExchange reassigns it.
            DataSource = null;
        }

        public void EndActiveDirectoryExchange()
        {
            DataSource = DataTable;
        }
    }
}
