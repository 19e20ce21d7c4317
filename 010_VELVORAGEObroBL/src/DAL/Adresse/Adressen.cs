/*
 * Clears columns of the given addresses in bulk with the Entity Framework Plus batch Update, which
 * runs in the database without loading the entities. DeleteExtras nulls birth, customer, account
 * and banking fields, and DeleteNotizen nulls only Notizen.
 */
using VELVORA.GEObüro.Domain;
using System.Linq;
using Z.EntityFramework.Plus;

namespace VELVORA.GEObüro.DAL.Adresse
{
    public class Adressen
    {
        private readonly GEObueroModel model;

        public Adressen(GEObueroModel model)
        {
            this.model = model;
        }

        public void DeleteExtras(IQueryable<GBAdresse> adressen)
        {
            // Only the properties listed here are set to null, and columns not named keep their
            // values.
            adressen.Update(o => new GBAdresse
            {
                GebName = null,
                GebOrt = null,
                GebDatum = null,
                Kundennummer = null,                
                C_Konto = null,
                C_Konto_Kreditor = null,
                C_Stundensatz = null,
                Kontonr = null,
                C_BLZ = null,
                SEPASignature = null,
                B2B = null,
                Kreditrahmen = null,
                Bemerkung = null,
            });
        }

        public void DeleteNotizen(IQueryable<GBAdresse> adressen)
        {
            adressen.Update(o => new GBAdresse
            {
                Notizen = null
            });
        }
    }
}
