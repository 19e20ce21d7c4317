/*
 * Deletes the Vorgänge of the given addresses that have an Angebot, a Rechnung or an
 * Eingangsrechnung, or whose C_Vorgangsart lies between 2 and 9. It then removes unreferenced
 * documents. The four id queries are concatenated and materialized into one array. That array
 * filters GBVorgang for Vorgänge.DeleteVorgänge. Dokumente.DeleteUnreferred is called only after
 * that deletion.
 */
using VELVORA.GEObüro.Domain;
using System.Linq;

namespace VELVORA.GEObüro.DAL.Adresse
{
    public class AdressRechnungen
    {
        private readonly GEObueroModel model;

        public AdressRechnungen(GEObueroModel model)
        {
            this.model = model;
        }

        public void Delete(IQueryable<GBAdresse> adressen, int userId)
        {
            var vorgangsIdByAngebote = from angebot in model.GBAngebot
                                       join vorgang in model.GBVorgang on angebot.C_Vorgang equals vorgang.ID
                                       join adresse in adressen on vorgang.C_Adresse equals adresse.ID
                                       select vorgang.ID;

            var vorgangsIdByRechnungen = from rechnung in model.GBRechnung
                                         join vorgang in model.GBVorgang on rechnung.C_Vorgang equals vorgang.ID
                                         join adresse in adressen on vorgang.C_Adresse equals adresse.ID
                                         select vorgang.ID;

            var vorgangsIdByEingangsrechnungen = from eingangsrechnung in model.GBEingangsrechnung
                                                 join vorgang in model.GBVorgang on eingangsrechnung.C_Vorgang equals vorgang.ID
                                                 join adresse in adressen on vorgang.C_Adresse equals adresse.ID
                                                 select vorgang.ID;

            // The range is inclusive: a C_Vorgangsart of 2 or 9 matches, but 1 or 10 does not, and
            // a null value fails both comparisons.
            var vorgangsIdAuftragsarten = from vorgang in model.GBVorgang
                                          join adresse in adressen on vorgang.C_Adresse equals adresse.ID
                                          where vorgang.C_Vorgangsart >= 2 &&
                                                vorgang.C_Vorgangsart <= 9
                                          select vorgang.ID;

            // Concat keeps duplicates, so a Vorgang with both an Angebot and a Rechnung appears
            // twice in the array, and Contains below tolerates that.
            var vorgangIds = vorgangsIdByAngebote.Concat(vorgangsIdByRechnungen).Concat(vorgangsIdByEingangsrechnungen).Concat(vorgangsIdAuftragsarten).ToArray();

            // This stays an unexecuted query over GBVorgang, filtered by the in-memory id array.
            var adressenVorgänge = model
                .GBVorgang
                .Where(o => vorgangIds.Contains(o.ID));

            new Vorgänge(model).DeleteVorgänge(adressenVorgänge, userId);
            new Dokumente(model).DeleteUnreferred(userId);
        }
    }
}
