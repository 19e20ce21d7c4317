/*
 * Computes the grand-total row of a bill on top of the base sum and, for offers, a rounded total.
 * Only a top-level instance creates a split computation. beginBerechnung switches that split on or
 * off and resets the rounding state, then getGesamtBetrag collects sub-sums and applies rounding.
 * The rounding results live in static properties, so every instance reads the values of the most
 * recent run, and RundungGesamtBetrag and RundungsBetrag just mirror them. SummeLeistungen is
 * zeroed in getBetrag and grown by GetItemBetrag, so it reflects the items passed through that
 * hook.
 */
using System;
using System.Collections.Generic;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro.Abrechnungsmodule.Standard {
  public class GesamtSummenBerechnung : BruttoSummenBerechnung {
    private Rundung rundung;

    [System.Xml.Serialization.XmlIgnore]
    public bool AngebotGerundet {
      // True only for offers whose rounding changed the amount and whose settings place rounding
      // in the bill table.
      get { return this.IsRundungAktiv() && RundungsDiff != 0 && GEObüroMain.GBEinstellungen.AusgabeAngebotRundungen2 == AusgabeRundung.in_Rechnungstabelle; }
    }

    [System.Xml.Serialization.XmlIgnore]
    public decimal RundungsDiff { get; private set; }
    [System.Xml.Serialization.XmlIgnore]
    public static decimal RundungGesamtBetragStatic { get; private set; }
    [System.Xml.Serialization.XmlIgnore]
    public static decimal RundungsBetragStatic { get; private set; }
    [System.Xml.Serialization.XmlIgnore]
    public decimal SummeHoheitlich { get; private set; }
    [System.Xml.Serialization.XmlIgnore]
    public decimal SummeSonstiges { get; private set; }
    [System.Xml.Serialization.XmlIgnore]
    public decimal SummeLeistungen { get; private set; }
    [System.Xml.Serialization.XmlIgnore]
    public decimal RundungGesamtBetrag {
      get { return RundungGesamtBetragStatic; }
    }

    [System.Xml.Serialization.XmlIgnore]
    public decimal RundungsBetrag {
      get { return RundungsBetragStatic; }
    }

    public GesamtSummenBerechnung() {
      this.AufteilungsGuid = new Guid("23448a2e-0125-4a29-96a1-580267aa433d");
    }

    protected override void initArtikelstamm(Guid ownerArtikelstammGuid, bool refresh) {
      if (!(this.AufteilungsBerechnung is GesamtAufteilungsBerechnung)) { // Korrektur von Angeboten (CreateYourDoc neue Berechnung wird im Outputmanager erstellt und nur in die übergebene Abrechnungsart geklont. Falsche AufteilungBerechnung bleibt übrig.)
        this.AufteilungsBerechnung = null;
      }

      base.initArtikelstamm(ownerArtikelstammGuid, refresh);

      this.aufteilungsArt = AufteilungsManager.AUFTEILUNGSART.Gesamtsumme;
    }

    private bool IsRundungAktiv() {
      return BerechnungsInfo.Ausgabe.Rechnungsart == RechnungsArten.Angebot;
    }

    protected override bool ShouldCreateAufteilungsberechnung() {
      return Parent == null;
    }

    protected override void beginBerechnung() {
      base.beginBerechnung();

      // Runs after the base call; the split computation's active flag follows isAufgeteilt on
      // every run.
      if (this.AufteilungsBerechnung != null) {
        this.AufteilungsBerechnung.AufteilungAktiv = this.isAufgeteilt();
      }

      // Cleared on each run; they stay zero when the document is not an offer, because rundung is
      // then null and getGesamtBetrag skips rounding.
      RundungGesamtBetragStatic = 0;
      RundungsBetragStatic = 0;
      RundungsDiff = 0;
      this.rundung = this.IsRundungAktiv() ? new Rundung(GEObüroMain.GBEinstellungen.AngebotRundungen, true) : null;
    }

    protected override string[] getNeededBerechnungsGuids() {
      return new string[] { "dd1f8614-4171-4b76-9808-71b552c9152c" };
    }

    protected override decimal getGesamtBetrag(List<CalculateItem> itemList, decimal betrag, Umsatzsteuer umsatzsteuer, Buchungsart buchungsart, decimal ustZwischenSumme, decimal zwischenGesamtSumme) {

      betrag = base.getGesamtBetrag(itemList, betrag, umsatzsteuer, buchungsart, ustZwischenSumme, zwischenGesamtSumme);

      // Recomputed from the item list on each call. Advance or partial items are skipped, items of
      // the ÖRFModul count as Hoheitlich, and other items count as Sonstiges unless they are row
      // lists.
      this.SummeHoheitlich = 0;
      this.SummeSonstiges = 0;
      foreach (var item in itemList) {
        if (!(item.Berechnung is VorschussAbschlagBaseBerechnung)) {

          if (item.Berechnung.Abrechnungsmodul is ÖRFModul) {
            this.SummeHoheitlich += item.Betrag;
          } else if (!(item.Berechnung is RowListBerechnung)) {
            this.SummeSonstiges += item.Betrag;
          }
        }
      }

      if (rundung != null) {
        // Parsed as (AufteilungAktiv ?? false) ? … : …, so a missing split computation rounds the
        // plain Betrag.
        var betrag2Round = this.AufteilungsBerechnung?.AufteilungAktiv ?? false ? this.BetragAufgeteilt : this.Betrag;

        var newBetrag = rundung.GetRundBetrag(betrag2Round);

        // A non-positive rounded amount leaves no difference; otherwise the negated result of
        // Runde becomes the difference, and the rounded total is the base amount plus that
        // difference.
        RundungsDiff = newBetrag > 0 ? -rundung.Runde(betrag2Round, newBetrag) : 0;
        RundungsBetragStatic = RundungsDiff;
        RundungGesamtBetragStatic = betrag2Round + RundungsDiff;
      }

      // The returned amount is the unrounded total; rounding is reported only through the
      // properties.
      return betrag;
    }

    protected override decimal getBetrag(decimal betrag, decimal ustZwischenSumme, decimal zwischenGesamtSumme) {
      this.SummeLeistungen = 0;

      return base.getBetrag(betrag, ustZwischenSumme, zwischenGesamtSumme);
    }

    protected override decimal GetItemBetrag(CalculateItem item) {
      var result = base.GetItemBetrag(item);

      // Items without VAT are treated as partial invoices and left out of SummeLeistungen.
      if (!this.IsAbschlag(item)) {
        this.SummeLeistungen += result;
      }

      return result;
    }

    private bool IsAbschlag(CalculateItem item) {
      return item.Umsatzsteuer == Umsatzsteuer.Keine;
    }
  }
}
