/*
 * Fetches all GBAdresseKommunikation rows whose C_Adresse matches the given id, running the query
 * on a thread-pool task.
 */
using VELVORA.GEObüro.Domain;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace VELVORA.GEObüro.DAL.Adresse
{
    public class AdresseKommunikation
    {
        public async Task<IList<GBAdresseKommunikation>> GetAsyncBy(int adressId)
        {
            using (var db = new GEObueroModel())
            {
                return await Task.Run(() =>
                                      {
                                          // ToList runs inside the awaited task, so the query
                                          // finishes before the using block disposes the context.
                                          return db.GBAdresseKommunikation.Where(daten => daten.C_Adresse == adressId).ToList();
                                      });
            }
        }
    }
}
