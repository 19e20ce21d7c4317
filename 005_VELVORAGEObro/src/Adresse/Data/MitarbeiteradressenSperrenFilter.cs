/*
 * Builds an SQL condition that excludes employee addresses from a query. GetCondition returns an
 * empty string when the isFilterActive callback returns false. Otherwise it reads every "#Adresse"
 * value from the GBMitarbeiter table through the connector and returns a NOT IN clause on the
 * given ID column. It also returns an empty string when that table has no rows. The table is
 * queried again on each call, since nothing is cached.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Data.Extensions;
using SqlKata;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace VELVORA.GEObüro.Adresse.Data
{
    /// <summary>
    /// Sperrt Mitarbeiteradressen
    /// </summary>
    public class MitarbeiteradressenSperrenFilter
    {
        private readonly Func<bool> isFilterActive;
        private readonly IDbConnector connector;
        private readonly string emptyCondition = string.Empty;

        public MitarbeiteradressenSperrenFilter(Func<bool> isFilterActive, IDbConnector connector)
        {
            this.connector = connector;
            this.isFilterActive = isFilterActive;
        }

        private string CreateFilterCondition(string adresseIdColumnName = null)
        {
            // Without a column name, the condition is built on "ID".
            adresseIdColumnName = adresseIdColumnName ?? "ID";
            var mitarbeiterAdressenIds = GetMitarbeiteradressenIds();
            return CreateFilterCondition(mitarbeiterAdressenIds, adresseIdColumnName);
        }

        private string CreateFilterCondition(IEnumerable<int> mitarbeiterAdressenIds, string adresseIdColumnName)
        {
            // An empty list would otherwise produce "ID not in ()", so no condition is returned
            // instead.
            if (mitarbeiterAdressenIds.Count() <= 0)
            {
                return emptyCondition;
            }
            // Example: IDs 4 and 9 with column "a.ID" give "a.ID not in (4,9)".
            return $"{adresseIdColumnName} not in ({string.Join(",", mitarbeiterAdressenIds)})";
        }

        private IEnumerable<int> GetMitarbeiteradressenIds()
        {
            return GetAdressIdsFrom(GetMitarbeiteradressenTable());
        }

        private static IEnumerable<int> GetAdressIdsFrom(DataTable mitarbeiterAdressenTable)
        {
            return from row in mitarbeiterAdressenTable.Rows.Cast<DataRow>()
                   let adressId = row.GetValue<int>("#Adresse")
                   select adressId;
        }

        private DataTable GetMitarbeiteradressenTable()
        {
            var mitarbeiterAdresseQuery = GetMitarbeiterAdressenQuery();
            DataTable dataTable = new DataTable();
            // The adapter is disposed when the block ends, but the filled DataTable stays usable
            // after that.
            using (var dataAdapter = connector.CreateDataAdapter(mitarbeiterAdresseQuery))
            {
                dataAdapter.Fill(dataTable);
                return dataTable;
            }
        }

        private static Query GetMitarbeiterAdressenQuery()
        {
            return new Query("GBMitarbeiter").Select("#Adresse");
        }

        public string GetCondition(string adresseIdColumnName = null)
        {
            // The callback is checked on every call, so a change in its result takes effect
            // without recreating the filter.
            if (!isFilterActive())
            {
                return emptyCondition;
            }
            return CreateFilterCondition(adresseIdColumnName);
        }
    }
}
