/*
 * Static scalar lookups through the GBDB singleton. Each method formats the given ID into the SQL
 * text and returns a single value.
 */
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;

namespace VELVORA.GEObüro.Dienstreisen.Data
{
    public class DienstreiseRepository
    {
        public static string GetTagegeldTarifFormel(int? tagegeldtarifId)
        {
            // Without a tariff ID no query runs and the caller gets null.
            if (!tagegeldtarifId.HasValue)
            {
                return null;
            }

            var sql = string.Format(@"
select Formel
from GBTagegeldtarif
where ID = {0}
", tagegeldtarifId);
            return GBDB.Instance.ExecuteScalar<string>(sql);
        }

        public static string GetOrt(int adressID)
        {
            var sql = string.Format(@"
select Ort
from GBAdresse
where ID = {0}
", adressID);
            // A missing address or a NULL Ort becomes an empty string.
            return GBDB.Instance.ExecuteScalar<string>(sql) ?? string.Empty;
        }

        public static int GetFirmaId(int mitarbeiterId)
        {
            var sql = string.Format(@"
select #Firma
from GBMitarbeiter
where ID = {0}
", mitarbeiterId);
            return GBDB.Instance.ExecuteScalar<int>(sql);
        }

        public static string GetMittelbindungsnummer(int mitarbID)
        {
            string result = null;

            // Any exception from the query is caught and ignored, so a failed query and a missing
            // row both end as an empty string.
            try
            {
                var sql = string.Format(
@"
Select Mittelbindungsnummer
FROM GBMitarbeiterUserdaten
WHERE _#Mitarbeiter = {0}", mitarbID);

                result = GBDB.Instance.ExecuteScalar<string>(sql);
            }
            catch
            {
            }

            return result ?? string.Empty;
        }
    }
}
