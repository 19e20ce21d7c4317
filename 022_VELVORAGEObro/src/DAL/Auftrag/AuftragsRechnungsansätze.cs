/*
 * Removes all billing data tied to a set of orders as batch SQL statements through
 * Z.EntityFramework.Plus, without loading entities or calling SaveChanges. Delete builds one
 * deferred query of the orders' billing records and passes it to each step, so each step runs that
 * query again in the database. Links from invoices, diary lines and incidental costs are set to
 * null first. Then the article lines, Kostat rows and billing records are deleted, and last the
 * orders' Rechnungsansatz rows.
 */
using System.Linq;
using VELVORA.GEObüro.Domain;
using Z.EntityFramework.Plus;

namespace VELVORA.GEObüro.DAL.Auftrag
{
    public class AuftragsRechnungsansätze
    {
        private readonly GEObueroModel model;

        public AuftragsRechnungsansätze(GEObueroModel model)
        {
            this.model = model;
        }

        /// <summary>
        /// Order matters here: rechnungsansätze is evaluated again by every statement, so each step
        /// that finds rows through the billing records must run before DeleteRechnungsansätze
        /// removes those records. Otherwise its join would match nothing.
        /// </summary>
        public void Delete(IQueryable<GBAuftrag> aufträge)
        {
            var rechnungsansätze = GetRechnungsansätze(aufträge);

            // Invoices keep their rows; only their link to the billing record is cleared.
            EntferneAnsatzverknüpfungAusRechnung(rechnungsansätze);
            EntferneAnsatzLeistungenAusTagebuch(rechnungsansätze);
            EntferneAnsatzLeistungenAusNebenkosten(rechnungsansätze);
            DeleteAnsatzLeistungen(rechnungsansätze);
            DeleteKostat(rechnungsansätze);
            DeleteRechnungsansätze(rechnungsansätze);
            DeleteRechnungsansätzeV2(aufträge);
        }

        /// <summary>
        /// Inner join on C_Auftrag: a billing record is selected only if its order is in aufträge.
        /// Nothing is executed at this point.
        /// </summary>
        private IQueryable<GBRechnungsdaten> GetRechnungsansätze(IQueryable<GBAuftrag> aufträge)
        {
            return model.GBRechnungsdaten.Join(
                aufträge,
                rechnungsdatensatz => rechnungsdatensatz.C_Auftrag,
                auftrag => auftrag.ID,
                (rechnungsdatensatz, auftrag) => rechnungsdatensatz
            );
        }

        private void DeleteRechnungsansätze(IQueryable<GBRechnungsdaten> rechnungsdaten)
        {
            rechnungsdaten.Delete();
        }

        private void EntferneAnsatzLeistungenAusNebenkosten(IQueryable<GBRechnungsdaten> rechnungsdaten)
        {
            // Two hops: an incidental cost leads to its article line through
            // C_RechnungsdatenArtikelstamm, and that line leads to the billing record through
            // C_Rechnungsdaten. Matching costs keep their rows but lose the article link.
            model.GBNebenkosten
                .Join(
                    model.GBRechnungsdatenArtikelstamm,
                    nebenkosten => nebenkosten.C_RechnungsdatenArtikelstamm,
                    artikel => artikel.ID,
                    (nebenkosten, artikel) => new { nebenkosten, artikel }
                )
                .Join(
                    rechnungsdaten,
                    h => h.artikel.C_Rechnungsdaten,
                    rechnungsdatensatz => rechnungsdatensatz.ID,
                    (h, rechnungsdatensatz) => h.nebenkosten
                )
                .Update(o => new GBNebenkosten{C_RechnungsdatenArtikelstamm = null});
        }

        private void EntferneAnsatzLeistungenAusTagebuch(IQueryable<GBRechnungsdaten> rechnungsdaten)
        {
            // Same two-hop path as for incidental costs, applied to diary lines.
            model.GBTagezeile
                .Join(
                    model.GBRechnungsdatenArtikelstamm,
                    tagezeile => tagezeile.C_RechnungsdatenArtikelstamm,
                    artikel => artikel.ID,
                    (tagezeile, artikel) => new { tagezeile, artikel }
                )
                .Join(
                    rechnungsdaten,
                    h => h.artikel.C_Rechnungsdaten,
                    rechnungsdatensatz => rechnungsdatensatz.ID,
                    (h, rechnungsdatensatz) => h.tagezeile
                )
                .Update(o => new GBTagezeile{C_RechnungsdatenArtikelstamm = null});
        }

        private void EntferneAnsatzverknüpfungAusRechnung(IQueryable<GBRechnungsdaten> rechnungsdaten)
        {
            model.GBRechnung
                .Join(
                    rechnungsdaten,
                    rechnung => rechnung.C_Rechnungsdaten,
                    rechnungsdatensatz => (int?)rechnungsdatensatz.ID,
                    (rechnung, rechnungsdatensatz) => rechnung
                )
                .Update(o => new GBRechnung{C_Rechnungsdaten = null});
        }

        private void DeleteAnsatzLeistungen(IQueryable<GBRechnungsdaten> rechnungsdaten)
        {
            // Runs only after the diary and cost links to these article lines have been cleared.
            model.GBRechnungsdatenArtikelstamm
                .Join(
                    rechnungsdaten,
                    rechnungsdatenArtikelstamm => rechnungsdatenArtikelstamm.C_Rechnungsdaten,
                    rechnungsdatenSatz => rechnungsdatenSatz.ID,
                    (rechnungsdatenArtikelstamm, rechnungsdatenSatz) => rechnungsdatenArtikelstamm
                ).Delete();
        }

        private void DeleteKostat(IQueryable<GBRechnungsdaten> rechnungsdaten)
        {
            // Contains over the ID subquery becomes an IN filter in the generated SQL.
            model.GBKostatWeb.Where(kostatweb => rechnungsdaten.Select(r => r.ID).Contains(kostatweb.C_Rechnungsdaten)).Delete();
        }

        private void DeleteRechnungsansätzeV2(IQueryable<GBAuftrag> aufträge)
        {
            // Joins on the orders rather than the billing records, so the earlier deletion of
            // those records does not affect it.
            model.GBRechnungsansatz
                .Join(
                    aufträge,
                    ansatz => ansatz.C_Auftrag,
                    auftrag => auftrag.ID,
                    (ansatz, auftrag) => ansatz
                )
                .Delete();
        }
    }
}
