/*
 * Removes remark data from a set of orders by building join queries on C_Auftrag against the order
 * IDs and running them as Z.EntityFramework.Plus batch operations in the database. GBBemerkung
 * rows of those orders are always deleted, and the Bemerkung column of the orders'
 * GBLagerortHistorie, GBTagezeile, GBAuftragAdresse and GBVorgang rows is cleared only when
 * nurRegisterkarte is false.
 */
using VELVORA.GEObüro.Domain;
using System.Linq;
using Z.EntityFramework.Plus;

namespace VELVORA.GEObüro.DAL.Auftrag
{
    public class AuftragsBemerkungen
    {
        private readonly GEObueroModel model;

        public AuftragsBemerkungen(GEObueroModel model)
        {
            this.model = model;
        }

        public void Delete(IQueryable<GBAuftrag> aufträge, bool nurRegisterkarte)
        {
            // These joins are deferred queries that only select rows of the order set, and nothing
            // runs until Delete or Update is called on them.
            var bemerkungen = model.GBBemerkung.Join(aufträge, bemerkung => bemerkung.C_Auftrag, auftrag => auftrag.ID, (bemerkung, auftrag) => bemerkung);
            var lagerortHistorien = model.GBLagerortHistorie.Join(aufträge, lagerortHistorie => lagerortHistorie.C_Auftrag, auftrag => auftrag.ID, (lagerortHistorie, auftrag) => lagerortHistorie);
            var tagezeilen = model.GBTagezeile.Join(aufträge, tagezeile => tagezeile.C_Auftrag, auftrag => auftrag.ID, (tagezeile, auftrag) => tagezeile);
            var auftragAdressen = model.GBAuftragAdresse.Join(aufträge, auftragAdresse => auftragAdresse.C_Auftrag, auftrag => auftrag.ID, (auftragAdresse, auftrag) => auftragAdresse);
            var vorgänge = model.GBVorgang.Join(aufträge, vorgang => vorgang.C_Auftrag, auftrag => auftrag.ID, (vorgang, auftrag) => vorgang);
            bemerkungen.Delete();

            // With nurRegisterkarte true only the GBBemerkung rows go, and the Bemerkung texts on
            // the four other tables stay as they are.
            if (!nurRegisterkarte)
            {
                lagerortHistorien.Update(o => new GBLagerortHistorie { Bemerkung = null });
                tagezeilen.Update(o => new GBTagezeile { Bemerkung = null });
                auftragAdressen.Update(o => new GBAuftragAdresse { Bemerkung = null });
                vorgänge.Update(o => new GBVorgang { Bemerkung = null });
            }
        }
    }
}
