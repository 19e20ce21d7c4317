using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.DAL
{
    /// <summary>
    /// The address types: short name, name, sort order and whether a type is locked. The order
    /// addresses name their types by short names separated by spaces.
    /// </summary>
    public class AdresstypenRepository : DataTableRepository
    {
        public AdresstypenRepository(IDbConnector connector)
            : base(connector, "SELECT ID, Kurzname, Name, Sortierung, Gesperrt FROM GBAdresstyp ORDER BY Sortierung, Kurzname")
        {
        }

        private IEnumerable<DataRow> Rows => DataTable.Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Deleted);

        /// <summary>
        /// Short name and name of every type that is not locked, in sort order.
        /// </summary>
        public IEnumerable<(string Kurzname, string Name)> GetAdresstypKurznameName()
        {
            return Rows.Where(r => !IsGesperrt(r)).Select(r => (r["Kurzname"] as string, r["Name"] as string)).ToList();
        }

        public Dictionary<string, int> GetKurznameToAdresstypIdDictionary()
        {
            return Rows.Where(r => r["Kurzname"] is string).GroupBy(r => (string)r["Kurzname"]).ToDictionary(g => g.Key, g => (int)g.First()["ID"]);
        }

        public Dictionary<int, string> GetAdresstypIdToKurznameDictionary()
        {
            return Rows.ToDictionary(r => (int)r["ID"], r => r["Kurzname"] as string);
        }

        public IEnumerable<string> GetGesperrteAdresstypKurznameNamen()
        {
            return Rows.Where(IsGesperrt).Select(r => r["Kurzname"] as string).ToList();
        }

        /// <summary>
        /// The sort order of the type; an unknown type sorts last.
        /// </summary>
        public int GetSortValueFrom(int adresstypId)
        {
            var row = Rows.FirstOrDefault(r => (int)r["ID"] == adresstypId);
            return row == null || row["Sortierung"] == DBNull.Value ? int.MaxValue : Convert.ToInt32(row["Sortierung"]);
        }

        /// <summary>
        /// The smallest sort order of the types named by the short names; none sorts last.
        /// </summary>
        public int GetSortValueFrom(string kurznamen)
        {
            var ids = GetKurznameToAdresstypIdDictionary();
            return (kurznamen ?? string.Empty).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(k => ids.TryGetValue(k, out var id) ? GetSortValueFrom(id) : int.MaxValue)
                .DefaultIfEmpty(int.MaxValue)
                .Min();
        }

        private static bool IsGesperrt(DataRow row) => row["Gesperrt"] is bool gesperrt && gesperrt;
    }
}
