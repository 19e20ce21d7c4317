/*
 * Writes and removes the links between addresses and address lists in table GBAdresseAdressliste,
 * passing each statement to the injected IDbConnector as a non-query.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Suche.Data
{
    public class AdresseAdresslistenRepository
    {
        private readonly IDbConnector dbConnector;

        public AdresseAdresslistenRepository(IDbConnector dbConnector)
        {
            this.dbConnector = dbConnector;
        }

        /// <summary>
        /// Deletes every link row whose [#Adressliste] matches the id, which empties the list; the
        /// GBAdressliste row itself is not touched.
        /// </summary>
        public void DeleteAufträgeFrom(int adresslisteId)
        {
            var sql = $"delete from GBAdresseAdressliste where [#Adressliste]={adresslisteId}";

            dbConnector.ExecuteNonQuery(sql);
        }

        public void AddAdresseTo(int adressId, int adresslisteId)
        {
            // Column order is #Adressliste, #Adresse, so adresslisteId comes first in the values
            // even though it is the second parameter.
            var sql = $"insert into GBAdresseAdressliste (#Adressliste, #Adresse) values({adresslisteId},{adressId})";

            dbConnector.ExecuteNonQuery(sql);
        }
    }
}
