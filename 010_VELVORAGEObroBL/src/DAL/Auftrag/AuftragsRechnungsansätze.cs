/*
 * Deletes all invoice data attached to a set of orders, using Entity Framework Plus batch
 * statements that run directly in the database. Delete builds one query for the orders'
 * Rechnungsdaten rows and passes it to each step. First the references from Rechnung, Tagezeile
 * and Nebenkosten rows are set to null. Then the dependent Artikelstamm and KostatWeb rows are
 * deleted, and finally the Rechnungsdaten rows themselves. Rechnungsansatz rows are deleted
 * separately through their own link to the order.
 */
using System;
using System.Linq;
using Z.EntityFramework.Plus;
using VELVORA.GEObüro.Domain;

namespace VELVORA.GEObüro.DAL.Auftrag;

public class AuftragsRechnungsansätze
{
    private readonly GEObueroModel model;

    public AuftragsRechnungsansätze(GEObueroModel model)
    {
        this.model = model;
    }

    public void Delete(IQueryable<GBAuftrag> aufträge)
    {
        // The query is not materialized, so each step below runs it again against the database.
        // Any rows joined through it must therefore go before the Rechnungsdaten rows themselves.
        var rechnungsansätze = GetRechnungsansätze(aufträge);

        EntferneAnsatzverknüpfungAusRechnung(rechnungsansätze);
        EntferneAnsatzLeistungenAusTagebuch(rechnungsansätze);
        EntferneAnsatzLeistungenAusNebenkosten(rechnungsansätze);
        DeleteAnsatzLeistungen(rechnungsansätze);

        // Must run before DeleteRechnungsansätze, because once those rows are gone the ID subquery
        // returns nothing and the KostatWeb rows would stay.
        DeleteKostat(rechnungsansätze);
        DeleteRechnungsansätze(rechnungsansätze);

        DeleteRechnungsansätzeV2(aufträge);
    }

    private IQueryable<GBRechnungsdaten> GetRechnungsansätze(IQueryable<GBAuftrag> aufträge)
    {
        return model.GBRechnungsdaten.Join(aufträge,
                                           rechnungsdatensatz => rechnungsdatensatz.C_Auftrag,
                                           auftrag => auftrag.ID,
                                           (rechnungsdatensatz, auftrag) => rechnungsdatensatz);
    }

    private void DeleteRechnungsansätze(IQueryable<GBRechnungsdaten> rechnungsdaten)
    {
        rechnungsdaten.Delete();
    }

    private void EntferneAnsatzLeistungenAusNebenkosten(IQueryable<GBRechnungsdaten> rechnungsdaten)
    {
        // Two joins walk from Nebenkosten to Artikelstamm to Rechnungsdaten. For example, a
        // Nebenkosten row that points at Artikelstamm 7, whose C_Rechnungsdaten is 3, where
        // Rechnungsdaten 3 belongs to a given order, has its link cleared while the row itself
        // stays.
        model.GBNebenkosten.Join(
                model.GBRechnungsdatenArtikelstamm,
                nebenkosten => nebenkosten.C_RechnungsdatenArtikelstamm,
                artikel => artikel.ID,
                (nebenkosten, artikel) => new { nebenkosten, artikel })
            .Join(
                rechnungsdaten,
                h => h.artikel.C_Rechnungsdaten,
                rechnungsdatensatz => rechnungsdatensatz.ID,
                (h, rechnungsdatensatz) => h.nebenkosten)
            .Update(o => new GBNebenkosten() { C_RechnungsdatenArtikelstamm = null });
    }

    private void EntferneAnsatzLeistungenAusTagebuch(IQueryable<GBRechnungsdaten> rechnungsdaten)
    {
        model.GBTagezeile.Join(
                model.GBRechnungsdatenArtikelstamm,
                tagezeile => tagezeile.C_RechnungsdatenArtikelstamm,
                artikel => artikel.ID,
                (tagezeile, artikel) => new { tagezeile, artikel })
            .Join(
                rechnungsdaten,
                h => h.artikel.C_Rechnungsdaten,
                rechnungsdatensatz => rechnungsdatensatz.ID,
                (h, rechnungsdatensatz) => h.tagezeile)
            .Update(o => new GBTagezeile() { C_RechnungsdatenArtikelstamm = null });
    }

    private void EntferneAnsatzverknüpfungAusRechnung(IQueryable<GBRechnungsdaten> rechnungsdaten)
    {
        // Only the link is cleared, so the Rechnung rows survive the deletion of their
        // Rechnungsdaten.
        model.GBRechnung.Join(rechnungsdaten,
                              rechnung => rechnung.C_Rechnungsdaten,
                              rechnungsdatensatz => rechnungsdatensatz.ID,
                              (rechnung, rechnungsdatensatz) => rechnung)
            .Update(o => new GBRechnung() { C_Rechnungsdaten = null });
    }

    private void DeleteAnsatzLeistungen(IQueryable<GBRechnungsdaten> rechnungsdaten)
    {
        // Runs after Tagezeile and Nebenkosten have been unlinked, because those joins go through
        // these Artikelstamm rows.
        model.GBRechnungsdatenArtikelstamm
            .Join(rechnungsdaten,
                  rechnungsdatenArtikelstamm => rechnungsdatenArtikelstamm.C_Rechnungsdaten,
                  rechnungsdatenSatz => rechnungsdatenSatz.ID,
                  (rechnungsdatenArtikelstamm, rechnungsdatenSatz) => rechnungsdatenArtikelstamm)
            .Delete();
    }

    private void DeleteKostat(IQueryable<GBRechnungsdaten> rechnungsdaten)
    {
        model.GBKostatWeb
             .Where(kostatweb => rechnungsdaten.Select(r => r.ID).Contains(kostatweb.C_Rechnungsdaten))
             .Delete();
    }
    private void DeleteRechnungsansätzeV2(IQueryable<GBAuftrag> aufträge)
    {
        // Independent of the Rechnungsdaten query: it matches Rechnungsansatz rows directly on
        // their C_Auftrag.
        model.GBRechnungsansatz.Join(aufträge,
                                     ansatz => ansatz.C_Auftrag,
                                     auftrag => auftrag.ID,
                                     (ansatz, auftrag) => ansatz)
                               .Delete();
    }
}
