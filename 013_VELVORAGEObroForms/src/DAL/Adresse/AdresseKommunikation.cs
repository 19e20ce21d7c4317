/*
 * Loads every GBAdresseKommunikation entry of one address, using a new GEObueroModel per call and
 * running the query on a thread-pool task.
 */
using VELVORA.GEObüro.Domain;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace VELVORA.GEObüro.DAL.Adresse
{
    public class AdresseKommunikation
    {
        #region Methods

        public async Task<IList<GBAdresseKommunikation>> GetAsyncBy(int adressId)
        {
            // The await sits inside the using block, so the context is disposed only after the
            // query has finished.
            using (var db = new GEObueroModel())
            {
                return await Task.Run(() =>
                {
                    return (from daten in db.GBAdresseKommunikation                            
                            where daten.C_Adresse == adressId
                            select daten).ToList();
                });
            }
        }

        #endregion
    }
}
