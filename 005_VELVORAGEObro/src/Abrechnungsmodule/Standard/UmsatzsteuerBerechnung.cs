/*
 * VAT line derived from the row-list sum. getBetrag takes the base sum of matching items and turns
 * both it and the accumulated BetragAufgeteilt into VAT at the tax rate, rounded to two decimals
 * with midpoints away from zero. Without a split mode it returns the VAT of the plain sum; with a
 * split mode it returns the VAT of the split amount. The result is stored as UstBetrag, while
 * NettoBetrag is only reset to zero here.
 */
using System;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.ML;
using System.Xml.Serialization;
using VELVORA.GEObüro.Abrechnungsmodule.Base;

namespace VELVORA.GEObüro.Abrechnungsmodule.Standard;

public class UmsatzsteuerBerechnung : RowListBerechnung, INettoUstBetrag
{
    public override bool IsAufteilbar
    {
        get
        {
            return false;
        }
    }

    [XmlIgnore]
    public bool IsGesamtaufteilung
    {
        get
        {
            return BerechnungsInfo.Aufteilungsart == AufteilungsManager.AUFTEILUNGSART.Gesamtsumme;
        }
    }

    [XmlIgnore]
    public bool IsKostenträgerAusgewählt
    {
        get
        {
            return BerechnungsInfo.IsKostenträgerAusgewählt();
        }
    }

    [XmlIgnore]
    public decimal UstBetrag { get; private set; }

    [XmlIgnore]
    public decimal NettoBetrag { get; private set; }

    protected override void initArtikelstamm(System.Guid ownerArtikelstammGuid, bool refresh)
    {
        // aufteilen is cleared before the base initialisation runs.
        this.aufteilen = false;
        base.initArtikelstamm(ownerArtikelstammGuid, refresh);
    }

    protected override void initBerechnungsDefaultWerte()
    {
        base.initBerechnungsDefaultWerte();
        NettoBetrag = decimal.Zero;
        UstBetrag = decimal.Zero;
    }

    protected override decimal getBetrag(decimal betrag, decimal ustZwischenSumme, decimal zwischenGesamtSumme)
    {
        betrag = base.getBetrag(betrag, ustZwischenSumme, zwischenGesamtSumme);
        this.BetragAufgeteilt = this.getUmsatzsteuerBetrag(this.BetragAufgeteilt);
        // BetragAufgeteilt now holds VAT instead of the net amount, so a second pass would apply
        // the rate again.
        betrag = AufteilungsManager.AufteilungsArt == AufteilungsManager.AUFTEILUNGSART.Undefiniert ? this.getUmsatzsteuerBetrag(betrag) : this.BetragAufgeteilt;
        UstBetrag = betrag;

        return betrag;
    }

    protected override bool ShouldCreateAufteilungsberechnung()
    {
        return false;
    }

    private decimal getUmsatzsteuerBetrag(decimal betrag)
    {
        // Example: betrag 100.05 at rate 19 gives 19.0095, which rounds to 19.01. A midpoint such
        // as 0.125 becomes 0.13.
        return Math.Round(betrag * ((decimal)this.GetSteuersatz()) / 100.00M, 2, MidpointRounding.AwayFromZero);
    }
}
