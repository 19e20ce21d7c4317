/*
 * Reads single values through ExecuteScalar on SQL built per call. GetAuftragsId maps an invoice
 * ID to its job ID. The three date methods read a named user-data field of a job, the latest
 * process date of one kind for a job, or the invoice date. No state is kept beyond the injected
 * connector.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.DAL;
using System;

namespace VELVORA.GEObüro.DAL
{
	public class LeistungsdatumRepository : ILeistungsdatumRepository
    {
        private readonly IDbConnector dbConnector;
        
		public LeistungsdatumRepository(IDbConnector dbConnector)
        {
            this.dbConnector = dbConnector;
        }

        public DateTime? GetDateFromAuftrag(int auftragsId, string fieldName)
        {
            // fieldName is inserted into the SELECT as a column name, so it must name a date
            // column of GBAuftragUserdaten.
            var sql = $@"
SELECT {fieldName}
FROM GBAuftragUserdaten
WHERE _#Auftrag={auftragsId};
";
            return dbConnector.ExecuteScalar<DateTime?>(sql);
        }

        public int? GetAuftragsId(int rechnungsId)
        {
            var sql = $@"
SELECT #Auftrag
FROM GBRechnung
WHERE ID={rechnungsId};
";
            return dbConnector.ExecuteScalar<int?>(sql);
        }

        public DateTime? GetVorgangsDatum(int auftragsId, int vorgangsartId)
        {
            // The row with the newest Datum wins, and its Ende is returned if set, else its Datum;
            // rows on day 1 and day 5, where the day-5 row has Ende on day 7, give day 7.
            var sql = $@"
SELECT TOP 1 ISNull(Ende,Datum)
FROM GBVorgang
WHERE #Auftrag={auftragsId} and #Vorgangsart={vorgangsartId}
ORDER BY Datum desc;
";
            return dbConnector.ExecuteScalar<DateTime?>(sql);
        }

        public DateTime? GetRechnungsDatum(int rechnungsId)
        {
            var sql = $@"
SELECT Datum
FROM GBRechnung
WHERE ID={rechnungsId};
";
            return dbConnector.ExecuteScalar<DateTime?>(sql);
        }
    }
}
