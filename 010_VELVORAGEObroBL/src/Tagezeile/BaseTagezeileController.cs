/*
 * Serves the diary line screens on top of a line repository. It passes lookups through to
 * repositories: hidden activity types, hidden employee groups and order info. It keeps a copied
 * snapshot of the repository table in which every row whose "#Tätigkeitsart" is 4 is removed. A
 * snapshot is only kept when the table has more non-deleted rows than such rows. Otherwise the
 * field stays null, which ExistCachedData reports. It also totals the hours to bill over the
 * current items.
 */
using VELVORA.Core.Contracts.Controller;
using VELVORA.GEObüro.Contracts.DAL;
using VELVORA.GEObüro.DAL.Tagebuch;
using System;
using System.Collections.Generic;
using System.Data;
using VELVORA.Core.BL;
using VELVORA.GEObüro.Contracts.Tagebuch;
using VELVORA.GEObüro.DAL.Tagezeile;
using System.ComponentModel;
using System.Linq;
using VELVORA.GEObüro.DAL.Tagezeile.Models;
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.BL.Tagebuch.ViewModels;
using VELVORA.Ressource;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Auftragsarten.Models;

namespace VELVORA.GEObüro.BL.Tagezeile
{
    public class BaseTagezeileController<T, I> : ItemController<T, I, int> where T : TagezeileNodeItem, I where I : ITagezeileNodeItem
    {
        private readonly BaseTagezeileRepository<T, I> tagezeileRepository;
        protected readonly TätigkeitsartRepository tätigkeitsartRepository;
        private readonly AuftragsartMitarbeitergruppeRepository mitarbeitergruppeRepository;
        private readonly ITagebuchParameter parameter;
        protected readonly Func<IUserCommunicator> getUserCommunicator;
        protected DataTable cachedTable;
        private readonly Func<bool> showUhrzeit;

        public BaseTagezeileController(BaseTagezeileRepository<T, I> tagezeileRepository, TätigkeitsartRepository tätigkeitsartRepository,
            AuftragsartMitarbeitergruppeRepository mitarbeitergruppeRepository, Contracts.IGEObüroEinstellungen einstellungen,
            ITagebuchParameter parameter, Func<IUserCommunicator> getUserCommunicator, Func<bool> showUhrzeit)
            : base(tagezeileRepository, -1)
        {
            this.tagezeileRepository = tagezeileRepository;
            this.tätigkeitsartRepository = tätigkeitsartRepository;
            this.mitarbeitergruppeRepository = mitarbeitergruppeRepository;
            this.parameter = parameter;
            this.getUserCommunicator = getUserCommunicator;
            this.showUhrzeit = showUhrzeit;
        }

        /// <summary>
        /// The delegate is evaluated on each call, so the answer can change while the screen is
        /// open.
        /// </summary>
        public bool ShowUhrzeit() => showUhrzeit();

        public (int? id, DateTime? datum) Get(int id)
        {
            return tagezeileRepository.GetId(id);
        }

        public bool ExistData()
        {
            // Rows.Count includes rows marked Deleted, so a table whose rows are all deleted still
            // counts as having data.
            return tagezeileRepository.DataTable.Rows.Count > 0;
        }

        public List<int> GetHiddenTätigkeitsartenFor(int auftragId)
        {
            return tätigkeitsartRepository.GetHiddenTätigkeitsartenFor(auftragId);
        }

        public List<int> GetHiddenMitarbeitergruppenFor(int auftragId)
        {
            return mitarbeitergruppeRepository.GetMitarbeitergruppenFromAuftrag(auftragId);
        }

        public string GetAuftragsInfoFor(int? auftragId)
        {
            // Without an order id, the repository is not called and the result is an empty string.
            if (!auftragId.HasValue) return "";

            return tagezeileRepository.GetAuftragInfo((int)auftragId);
        }
        public bool IsActiveDatum(DateTime datum)
        {
            // Object.Equals on a DateTime is true only if the column default is a DateTime with
            // the same value. A DBNull default never matches.
            return datum.Equals(tagezeileRepository.DataTable.Columns["Datum"].DefaultValue);
        }

        public void CacheData()
        {
            // The old copy is disposed first, so a call that finds the table not cachable leaves
            // no stale snapshot behind.
            if (cachedTable != null)
            {
                cachedTable.Dispose();
                cachedTable = null;
            }
            if (IsTableCachable(DataTableRepository.DataTable))
            {
                // DataTable.Copy takes structure, data and row states. The rows are then removed
                // outright from the copy, while the repository table stays untouched.
                cachedTable = DataTableRepository.DataTable.Copy();
                RemoveFeiertagsstundenFrom(cachedTable);
            }
        }

        private bool IsTableCachable(DataTable table)
        {
            if (table.Rows.Count == 0) return false;

            var modifiedOrUnchangedRows = table.Rows.Cast<DataRow>().Where(row => row.RowState != DataRowState.Deleted);
            var feiertagsstunden = GetFeiertagsstunden(table);
            // For example, 5 live rows of which 2 have type 4 gives 5 > 2, so the table is cached.
            // 3 live rows that all have type 4 give 3 > 3, which is false, so it is not.
            return modifiedOrUnchangedRows.Count() > feiertagsstunden.Length;
        }

        private DataRow[] GetFeiertagsstunden(DataTable table)
        {
            // Equals(4) matches only a boxed Int32 of 4. DBNull or another numeric type never
            // matches.
            return table.Rows.Cast<DataRow>().Where(row => row.RowState != DataRowState.Deleted && row["#Tätigkeitsart"].Equals(4)).ToArray<DataRow>();
        }

        private void RemoveFeiertagsstundenFrom(DataTable table)
        {
            // The rows are first collected into an array, so removing them does not alter the
            // collection being looped over.
            foreach (var row in GetFeiertagsstunden(table))
            {
                table.Rows.Remove(row);
            }
        }

        public float GesamtStundenAbzurechnen
        {
            get
            {
                var viewModel = Items;
                if (viewModel == null) return 0f;
                // Detached rows are left out of the total. Deleted rows are still summed. If there
                // are no items, the result is 0.
                return viewModel.Where(o => o.Row.RowState != DataRowState.Detached).Sum(o => o.StundenAbzurechnen);
            }
        }

        public bool ExistCachedData()
        {
            return cachedTable != null;
        }
    }
}
