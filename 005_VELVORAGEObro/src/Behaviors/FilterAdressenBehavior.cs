/*
 * Sets the find filter of an editor configurator so address lookups exclude anonymous and archived
 * addresses. Unless the "show all" flag is set, the filter also keeps only addresses linked to the
 * selected orders, and an optional employee filter is appended. The filter text is built anew each
 * time the WHERE filter asks for it, so the flag, the order ids and the database lookups are
 * re-evaluated on every request. "-1" stands in wherever no id is available so the IN lists are
 * never empty.
 */
namespace VELVORA.GEObüro.Behaviors
{
    using System;
    using System.Collections.Generic;
    using System.Data.OleDb;

    using VELVORA.Core.Contracts.Data;
    using VELVORA.Core.Data;
    using VELVORA.Core.Forms.Editors;
    using VELVORA.GEObüro.Data;
    using VELVORA.GEObüro.Forms.Editors.Filter;
    using VELVORA.GEObüro.Windows.Forms.Controls;

    public class FilterAdressenBehavior
    {

        private readonly IDbConnector connector;
        private readonly Func<int[]> getAuftragIds;
        private readonly Func<bool> getShowAlleAdressen;

        public FilterAdressenBehavior(IDbConnector connector, IRepositoryItemConfigurator conf, Func<int[]> getAuftragIds, Func<bool> getShowAlleAdressen,
            Func<string> getMitarbeiterAdressenFilter)
        {
            this.connector = connector;
            this.getAuftragIds = getAuftragIds;
            this.getShowAlleAdressen = getShowAlleAdressen;
            // Example: if the order ids resolve to addresses 4 and 9 and there is no employee
            // filter, the result is "anonym=0 and archiviert=0 and ID in (4,9)".
            Func<string> filterGetFilter = () =>
            {
                string filter = "anonym=0 and archiviert=0";

                if (!this.getShowAlleAdressen())
                {
                    string auftragIds = this.GetAuftragIds();
                    filter = $"{filter} and {this.GetAdressenFilter(auftragIds)}";
                }

                string mitarbeiterAdressenFilter = getMitarbeiterAdressenFilter();

                // An employee filter that is null or empty adds no condition.
                if (!string.IsNullOrEmpty(mitarbeiterAdressenFilter))
                    filter = $"{filter} and {mitarbeiterAdressenFilter}";

                return filter;
            };

            conf.FindFilter = new WhereFilter(filterGetFilter, null);
        }

        private string GetAuftragIds()
        {
            string auftragIds;
            int[] ids = this.getAuftragIds();
            // An empty array selects no order, so no address matches.
            if (ids.Length == 0)
            {
                return "-1";
            }

            // Several ids are used as they are; sections and the main order are only added when
            // exactly one order is selected.
            if (ids.Length > 1)
            {
                auftragIds = Data.IdConverter.ConvertToCsv(ids);
            }
            else
            {
                int auftragId = ids[0];
                // A single order is expanded to itself plus its sections, as a CSV list.
                auftragIds = GBSuche.GetAuftragIdAndAbschnittIDsAsCsv(auftragId, null);

                // get the Hauptauftrag id
                string sql = $@"
select #Auftrag#Hauptauftrag
from GBAuftrag
where ID = {auftragId} and Abschnitt is not NULL
";
                // Null unless the order exists and has an Abschnitt set. Example: if the CSV is
                // "12" and order 12 is a section of order 7, the result is "12,7".
                int? auftragIdHauptauftrag = this.connector.ExecuteScalar<int?>(sql);
                if (auftragIdHauptauftrag != null)
                {
                    auftragIds = auftragIds + "," + auftragIdHauptauftrag;
                }
            }

            return auftragIds;
        }

        private string GetAdressenFilter(string auftragIds)
        {
            string adressenIds = this.GetAdressenIdsFromAuftragIds(auftragIds);
            return $"ID in ({adressenIds})";
        }

        private string GetAdressenIdsFromAuftragIds(string auftragIds)
        {
            // Collects addresses from three links: through the order's Gemarkungen, direct order
            // addresses and order address info; UNION removes duplicates.
            string sql = $@"
select GBLinkGemarkungAdresse.#Adresse
from GBAuftragGemarkung
join GBLinkGemarkungAdresse on GBAuftragGemarkung.#Gemarkung = GBLinkGemarkungAdresse.#Gemarkung
where GBAuftragGemarkung.#Auftrag in ({auftragIds})
union
select #Adresse
from GBAuftragAdresse
where GBAuftragAdresse.#Auftrag IN ({auftragIds})
union
select #Adresse
from GBAuftragAdresseInfo
where GBAuftragAdresseInfo.#Auftrag IN ({auftragIds})
";

            using OleDbDataReader reader = this.connector.CreateCommand(sql).ExecuteReader();
            var ids = new List<int>();
            while (reader.Read())
            {
                ids.Add((int)reader[0]);
            }

            // "-1" keeps the IN list from being empty when no address is linked.
            return (ids.Count > 0) ? string.Join(",", ids) : "-1";
        }
    }
}
