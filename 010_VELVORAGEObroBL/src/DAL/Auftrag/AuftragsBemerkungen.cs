/*
 * Clears remarks attached to a set of orders. GBBemerkung rows linked to the orders are deleted
 * outright. Unless nurRegisterkarte is true, the Bemerkung text on linked storage-history,
 * Tagezeile, order-address and Vorgang rows is also set to null. All of this runs as set-based
 * Delete/Update statements from Z.EntityFramework.Plus on the shared GEObueroModel, so no entities
 * are loaded.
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

        /// <summary>
        /// The five queries are only composed here, each joining on C_Auftrag against the caller's
        /// order query. Each one runs in the database only when Delete or Update is called on it.
        /// </summary>
        public void Delete(IQueryable<GBAuftrag> aufträge, bool nurRegisterkarte)
        {
            var bemerkungsAuftragQuery =
                from bemerkung in model.GBBemerkung
                join auftrag in aufträge on bemerkung.C_Auftrag equals auftrag.ID
                select bemerkung;

            var lagerortHistorieAuftragQuery =
                from lagerortHistorie in model.GBLagerortHistorie
                join auftrag in aufträge on lagerortHistorie.C_Auftrag equals auftrag.ID
                select lagerortHistorie;

            var tagezeileQuery =
                from tagezeile in model.GBTagezeile
                join auftrag in aufträge on tagezeile.C_Auftrag equals auftrag.ID
                select tagezeile;

            var auftragAdresseQuery =
                from auftragAdresse in model.GBAuftragAdresse
                join auftrag in aufträge on auftragAdresse.C_Auftrag equals auftrag.ID
                select auftragAdresse;

            var vorgangQyery =
                from vorgang in model.GBVorgang
                join auftrag in aufträge on vorgang.C_Auftrag equals auftrag.ID
                select vorgang;


            bemerkungsAuftragQuery.Delete();

            // With nurRegisterkarte true, only the GBBemerkung rows are removed and the four other
            // tables keep their text.
            if (!nurRegisterkarte)
            {
                lagerortHistorieAuftragQuery.Update(o => new GBLagerortHistorie { Bemerkung = null });
                tagezeileQuery.Update(o => new GBTagezeile { Bemerkung = null });
                auftragAdresseQuery.Update(o => new GBAuftragAdresse { Bemerkung = null });
                vorgangQyery.Update(o => new GBVorgang { Bemerkung = null });
            }
        }
    }
}
