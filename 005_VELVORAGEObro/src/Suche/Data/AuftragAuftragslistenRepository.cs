/*
 * Writes and removes the links between orders and order lists in table GBAuftragAuftragsliste,
 * passing each statement to the injected IDbConnector as a non-query.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Suche.Data
{
    public class AuftragAuftragslistenRepository
    {
        private readonly IDbConnector dbConnector;

        public AuftragAuftragslistenRepository(IDbConnector dbConnector)
        {
            this.dbConnector = dbConnector;
        }

        /// <summary>
        /// Deletes every link row whose [#Auftragsliste] matches the id, which empties the list;
        /// the GBAuftragsliste row itself is not touched.
        /// </summary>
        public void DeleteAufträgeFrom(int auftragslisteId)
        {
            var sql = $"delete from GBAuftragAuftragsliste where [#Auftragsliste]={auftragslisteId}";

            dbConnector.ExecuteNonQuery(sql);
        }

        public void AddAuftragTo(int auftragId, int auftragslisteId)
        {
            // Column order is #Auftragsliste, #Auftrag, so auftragslisteId comes first in the
            // values even though it is the second parameter.
            var sql = $"insert into GBAuftragAuftragsliste (#Auftragsliste, #Auftrag) values({auftragslisteId},{auftragId})";

            dbConnector.ExecuteNonQuery(sql);
        }
    }
}
