/*
 * Removes document data belonging to a set of orders. Delete first detaches documents that name
 * one of the orders as follow-up order. It then passes the orders' Vorgang rows to
 * Vorgänge.DeleteVorgänge and finally calls Dokumente.DeleteUnreferred.
 * DeleteFilestreamDataFromVorgänge instead collects the document IDs of those Vorgang rows and
 * passes them to Dokumente.DeleteDataFromDocument.
 */
using VELVORA.GEObüro.Domain;
using System.Data;
using System.Linq;
using Z.EntityFramework.Plus;
using GB_DAL = VELVORA.GEObüro.DAL;

namespace VELVORA.GEObüro.DAL.Auftrag
{
    public class AuftragsDokumente
    {
        private readonly GEObueroModel model;
        private readonly IDbConnection connection;

        public AuftragsDokumente(GEObueroModel model, IDbConnection connection)
        {
            this.connection = connection;
            this.model = model;
        }

        public void Delete(IQueryable<GBAuftrag> aufträge, int userId)
        {
            var vorgangQuery =
               from vorgang in model.GBVorgang
               join auftrag in aufträge on vorgang.C_Auftrag equals auftrag.ID
               where vorgang.C_Auftrag != null
               select vorgang;


            var dokumentQuery =
                from dokument in model.GBDokument
                join auftrag in aufträge on dokument.C_Auftrag_FolgeAuftrag equals auftrag.ID
                select dokument;
            // This batch update runs in the database. Setting C_Auftrag_FolgeAuftrag to null
            // before the later calls leaves no document pointing at these orders as follow-up
            // order.
            dokumentQuery.Update(o => new GBDokument { C_Auftrag_FolgeAuftrag = null });


            new GB_DAL.Vorgänge(model).DeleteVorgänge(vorgangQuery, userId);
            new GB_DAL.Dokumente(model).DeleteUnreferred(userId);
        }

        public void DeleteFilestreamDataFromVorgänge(IQueryable<GBAuftrag> aufträge, int userId)
        {
            var vorgangQuery =
               from vorgang in model.GBVorgang
               join auftrag in aufträge on vorgang.C_Auftrag equals auftrag.ID
               where vorgang.C_Auftrag != null
               select vorgang;

            // ToArray runs the query at once, so the IDs are fixed before DeleteDataFromDocument
            // starts. Vorgang rows without a document are skipped.
            var contentDokumente = (
                from vorgang in vorgangQuery
                where vorgang.C_Dokument != null
                select vorgang.C_Dokument.Value).ToArray();

            new GB_DAL.Dokumente(model).DeleteDataFromDocument(contentDokumente, userId);
        }
    }
}
