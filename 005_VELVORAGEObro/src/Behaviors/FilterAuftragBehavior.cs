/*
 * Sets the find filter for order lookups to orders linked to the currently selected addresses,
 * through order addresses or order address info. When a company is selected, the filter is also
 * limited to that company. Each filter request turns the address ids into CSV. The filter is
 * reused when both that CSV and the company id match the previous request; otherwise it is rebuilt
 * from the database. The database is queried only after the selection changes.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;

using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Editors;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Forms.Editors.Filter;

namespace VELVORA.GEObüro.Behaviors
{
    public class FilterAuftragBehavior
    {
        /// <summary>
        /// The cache key is the address CSV and the company id, and the cached value is the filter
        /// text; all three start null, so the first request always builds a filter.
        /// </summary>
        private string currentId;
        private string currentFilter;
        private int? currentFirmaId;
        private readonly IDbConnector connector;
        private readonly IFirmaSelection firmaSelection;

        public FilterAuftragBehavior(IDbConnector connector, IRepositoryItemConfigurator conf, Func<int[]> getAdressId, IFirmaSelection firmaSelection)
        {
            this.firmaSelection = firmaSelection;
            this.connector = connector;
            Func<string> filterGetFilter = () =>
            {
                string filter;
                string id = Data.IdConverter.ConvertToCsv(getAdressId());
                if (this.IsCurrentFilter(id))
                {
                    filter = this.GetCurrentFilter();
                }
                else
                {
                    filter = this.GetAuftragFilter(id);
                }
                // Also runs when the cached filter was reused, which stores the same values again.
                this.SaveCurrentFilter(id, filter);
                return filter;
            };

            conf.FindFilter = new WhereFilter(filterGetFilter, null);
        }

        private bool IsCurrentFilter(string id)
        {
            // Both parts must match, so the same addresses under a different company rebuild the
            // filter; two null company ids count as equal.
            return string.Equals(this.currentId, id) && this.firmaSelection.FirmaId == this.currentFirmaId;
        }

        private void SaveCurrentFilter(string id, string filter)
        {
            this.currentId = id;
            this.currentFirmaId = this.firmaSelection.FirmaId;
            this.currentFilter = filter;
        }

        private string GetCurrentFilter()
        {
            return this.currentFilter;
        }

        private string GetAuftragFilter(string adressIds)
        {
            string auftragIdsByAdressId = this.GetAuftragIdsFromAdressId(adressIds);
            // No addresses or no linked orders give "[ID] in (-1)".
            if (string.IsNullOrEmpty(auftragIdsByAdressId))
            {
                auftragIdsByAdressId = "-1";
            }
            string auftragFilter = $"[ID] in ({auftragIdsByAdressId})";
            // A null company or -1 adds no company condition. Example: addresses "3,5" linked to
            // orders 10 and 11 with company 2 give "[ID] in (10,11) AND [#Firma]=2".
            if (this.firmaSelection.FirmaId.HasValue)
            {
                if (this.firmaSelection.FirmaId.Value != -1)
                {
                    auftragFilter += $" AND [#Firma]={this.firmaSelection.FirmaId}";
                }
            }

            return auftragFilter;
        }

        private string GetAuftragIdsFromAdressId(string adressId)
        {
            // An empty address list skips the query.
            if (string.IsNullOrEmpty(adressId))
            {
                return string.Empty;
            }

            string sql = $@"
select #Auftrag
from GBAuftragAdresse
where GBAuftragAdresse.#Adresse in ({adressId})
union 
select #Auftrag
from GBAuftragAdresseInfo
where GBAuftragAdresseInfo.#Adresse in ({adressId})
";

            using OleDbDataReader reader = this.connector.CreateCommand(sql).ExecuteReader();
            var list = new List<int>();
            while (reader.Read())
            {
                list.Add((int)reader[0]);
            }

            // Returns an empty string when no rows are found; GetAuftragFilter turns that into -1.
            return string.Join(",", list);
        }
    }
}
