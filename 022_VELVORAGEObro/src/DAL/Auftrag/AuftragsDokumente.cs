/*
 * Deletes data tied to a set of orders through the shared model. One path nulls the follow-up
 * order link on documents, deletes the orders' processes, then deletes documents no longer
 * referenced; the other gathers the document ids of those processes and removes their stored data.
 */
using System.Data;
using System.Linq;
using VELVORA.GEObüro.Domain;
using Z.EntityFramework.Plus;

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
            var vorgänge = from vorgang in model.GBVorgang
                join auftrag in aufträge on vorgang.C_Auftrag equals auftrag.ID
                where vorgang.C_Auftrag.HasValue
                select vorgang;
            // Runs as a bulk update without loading entities, so documents naming any of these
            // orders as follow-up no longer point at them.
            model.GBDokument.Join(aufträge, dokument => dokument.C_Auftrag_FolgeAuftrag, auftrag => auftrag.ID, (dokument, auftrag) => dokument).Update(o => new GBDokument { C_Auftrag_FolgeAuftrag = null });
            new Vorgänge(model).DeleteVorgänge(vorgänge, userId);
            new Dokumente(model).DeleteUnreferred(userId);
        }


        public void DeleteFilestreamDataFromVorgänge(IQueryable<GBAuftrag> aufträge, int userId)
        {
            // ToArray runs the query at once; processes without a document are skipped, so the
            // array may be empty.
            int[] dokumentIds= (from vorgang in model.GBVorgang
                join auftrag in aufträge on vorgang.C_Auftrag equals auftrag.ID
                where vorgang.C_Auftrag.HasValue && vorgang.C_Dokument != null
                select vorgang.C_Dokument.Value
                ).ToArray();
            
            new Dokumente(model).DeleteDataFromDocument(dokumentIds, userId);
        }
    }
}
