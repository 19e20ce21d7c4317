/*
 * Loads the articles matched by LeistungsQuery when the repository is constructed. In OnLoaded, it
 * removes each row whose Guid a loaded module lists as hidden or unlicensed, then clears the
 * cached ILeistung list before calling the base handler. GetLeistungen wraps the remaining rows on
 * its first call and reuses that list afterwards. GetHoaiLeistungen narrows the result to modules
 * whose name starts with HOAI, querying those IDs again on each call.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Contracts.Data;
using static VELVORA.GEObüro.Parameter;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace VELVORA.GEObüro.Abrechnungsmodule.Models
{
    internal class LeistungsRepository : DataTableRepository
    {
        /// <summary>
        /// Cache filled by GetLeistungen; an empty list counts as not yet built.
        /// </summary>
        private List<ILeistung> leistungen = new List<ILeistung>();

        public LeistungsRepository(IDbConnector connector, GEObüroEinstellungen.ModulFilter filter = GEObüroEinstellungen.ModulFilter.Alle) : base(connector, new LeistungsQuery(filter))
        {
            // Loading happens inside the constructor, so the data is filtered before any caller
            // can ask for Leistungen.
            Load();
        }

        protected override void OnLoaded()
        {
            // Filtering runs before the base handler, so anything reacting to the load sees only
            // the visible rows.
            FilterHiddenArtikel(DataTable);
            // Clearing the cache forces GetLeistungen to wrap the reloaded rows instead of
            // returning wrappers of stale ones.
            leistungen.Clear();
            base.OnLoaded();
        }

        private void FilterHiddenArtikel(DataTable dataTable)
        {
            var abrechungsmodule = Abrechnungsmodul.GetAbrechnungsmoduleFromAssemblies(StandardAbrechnungsmodul.Instance != null, true);
            var hiddenGuids = GetHiddenGuidsFrom(abrechungsmodule);

            // Select() returns a snapshot array, so rows can be removed from the table inside this
            // loop. Both sides are upper-cased, so GUID text matches regardless of case.
            foreach(var row in dataTable.Select().Where(row => hiddenGuids.Contains(row["Guid"].ToString().ToUpper())))
            {
                dataTable.Rows.Remove(row);
            }
        }

        private string[] GetHiddenGuidsFrom(IEnumerable<IAbrechnungsmodul> module)
        {
            List<string> list = new List<string>();
            foreach(var rechnungsmodul in module)
            {
                // Hidden and unlicensed GUIDs are treated alike; either kind removes the article.
                var guids = rechnungsmodul.HiddenGuids.Concat(rechnungsmodul.UnlicensedGuids);
                list.AddRange(guids.Select(g => g.ToUpper()));
            }
            return list.ToArray();
        }

        public IEnumerable<ILeistung> GetLeistungen()
        {
            // If the table has no rows, the cache stays empty and the loop is retried on every
            // call.
            if (leistungen.Count == 0)
            {
                foreach (DataRow row in dataTable.Rows)
                {
                    leistungen.Add(new Leistung(row));
                }
            }
            return leistungen;
        }

        public IEnumerable<ILeistung> GetHoaiLeistungen()
        {
            var hoaiModulIds = GetHoaiModulIds();
            return GetLeistungen().Where(o => hoaiModulIds.Contains(o.RechnungsmodulId)).ToList();
        }

        private IEnumerable<int> GetHoaiModulIds()
        {
            // Matches module names by the 'HOAI' prefix with LIKE.
            string sql = "SELECT ID from GBRechnungsmodul where Name like 'HOAI%'";
            DataTable dataTable = new DataTable();
            using (var adapter = connector.CreateDataAdapter(sql))
            {
                adapter.Fill(dataTable);
            }
            return dataTable.Select().Select(r => (int)r[0]);
        }
    }
}
