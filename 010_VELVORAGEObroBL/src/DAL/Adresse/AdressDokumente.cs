/*
 * Removes stored document data for the Vorgänge of the given addresses that have a document but no
 * Auftrag. It collects their document ids and hands them, with the user id, to
 * Dokumente.DeleteDataFromDocument.
 */
using VELVORA.GEObüro.Domain;
using System.Linq;

namespace VELVORA.GEObüro.DAL.Adresse
{
    public class AdressDokumente
    {
        private readonly GEObueroModel model;

        public AdressDokumente(GEObueroModel model)
        {
            this.model = model;
        }

        public void DeleteFilestreamDataFromVorgänge(IQueryable<GBAdresse> adressen, int userId)
        {
            var adressenVorgänge = from vorgang in model.GBVorgang
                                   join adresse in adressen on vorgang.C_Adresse equals adresse.ID
                                   where vorgang.C_Adresse != null && vorgang.GBAuftrag == null && vorgang.GBDokument != null
                                   select vorgang;

            // ToArray runs the query once, so Dokumente receives a fixed id list, and Vorgänge
            // whose C_Dokument is null are skipped.
            var idsAdressenVorgänge = (
                from vorgang in adressenVorgänge
                where vorgang.C_Dokument != null
                select vorgang.C_Dokument.Value).ToArray();

            new Dokumente(model).DeleteDataFromDocument(idsAdressenVorgänge, userId);
        }
    }
}
