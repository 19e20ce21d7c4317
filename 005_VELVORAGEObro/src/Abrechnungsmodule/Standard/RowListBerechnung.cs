/*
 * Sums a chosen subset of result-table rows into one calculation whose amount is the total of the
 * calculate items that fit its VAT rate and booking type. SetRowList must run first. It keeps only
 * rows visible in their table's DefaultView and pairs each with the calculation object stored in
 * its output column. It then refreshes IsEmptyState. getGesamtBetrag stores the item list, and
 * getBetrag later walks it, adding each item through GetItemBetrag. The list of sub-calculations
 * decides whether this calculation is shown in the overview and whether it serves as output for a
 * given VAT rate.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.IO.Kommandos;
using System.Xml.Serialization;


namespace VELVORA.GEObüro.Abrechnungsmodule.Standard;

public class RowListBerechnung : StandardAbrechnungsartBerechnung, IDynamicBerechnung
{
    /// <summary>
    /// rowList and berechnungsList stay index-aligned: SetRowList adds to both in the same loop, so
    /// entry i of one belongs to entry i of the other.
    /// </summary>
    private List<DataRow> rowList = new();
    private readonly List<AbrechnungsartBerechnung> berechnungsList = new();
    /// <summary>
    /// Item list from the latest getGesamtBetrag call. It is null until that call, and getBetrag
    /// dereferences it.
    /// </summary>
    private List<CalculateItem> itemList;

    public override bool UstAusgeben => false;

    [XmlIgnore]
    public DataRow[] Rows
    {
        get
        {
            // ToArray hands callers a snapshot, so changing the returned array does not touch the
            // internal list.
            return this.rowList.ToArray();
        }
    }

    [XmlIgnore]
    public AbrechnungsartBerechnung[] Unterberechnungen
    {
        get
        {
            return berechnungsList.ToArray();
        }
    }

    public override bool IsAufteilbar
    {
        get
        {
            // Splittable only when the split mode is Gesamtsumme, more than one cost bearer ID
            // exists and KostenträgerID is not -1.
            return AufteilungsManager.AufteilungsArt == AufteilungsManager.AUFTEILUNGSART.Gesamtsumme &&
                BaseAufteilung.KtIDs.Length > 1 &&
                BerechnungsInfo.KostenträgerID != -1;
        }
    }

    protected override void initArtikelstamm(System.Guid abrechnungsartGuid, bool refresh)
    {
        base.initArtikelstamm(abrechnungsartGuid, refresh);

        // These are reset after the base initialisation, so this calculation starts unsplit
        // whatever the base set.
        aufteilungsArt = AufteilungsManager.AUFTEILUNGSART.Undefiniert;
        aufteilen = false;
    }

    public void SetRowList(List<DataRow> rowList)
    {
        // Both lists are cleared first, so each call replaces the previous selection instead of
        // adding to it.
        this.rowList.Clear();
        berechnungsList.Clear();

        foreach (var row in rowList)
        {
            // Rows filtered out of the table's current DefaultView are skipped. The cast below
            // assumes the output column holds an AbrechnungsartBerechnung; any other value throws.
            if (ExistInView(row))
            {
                this.rowList.Add(row);
                berechnungsList.Add((AbrechnungsartBerechnung)row[AusgabeBerechnungsSpaltenName]);
            }
        }

        IsEmptyState = IsEmpty();
    }

    private bool ExistInView(DataRow row)
    {
        // Linear scan over the view for each row. A row that is not in the current view returns
        // false.
        foreach (DataRowView rowView in row.Table.DefaultView)
        {
            if (rowView.Row == row)
                return true;
        }
        return false;
    }

    protected override AbrechnungsartBerechnung getAusgabeBerechnung(Umsatzsteuer umsatzsteuer, Buchungsart buchungsart, bool withVirtual)
    {
        // Once split, this object itself is the output calculation for every VAT rate and booking
        // type.
        if (IsAufgeteilt)
        {
            return this;
        }
        AbrechnungsartBerechnung berechnung = base.getAusgabeBerechnung(umsatzsteuer, buchungsart, withVirtual);
        // With sub-calculations present, a non-null base result is replaced by this object only if
        // a sub-calculation matches the VAT rate, otherwise by null. With no sub-calculations, the
        // base result passes through unchanged.
        if (berechnung != null && berechnungsList.Count > 0)
            berechnung = ExistSubBerechnung(umsatzsteuer) ? this : null;
        return berechnung;
    }

    private bool ExistSubBerechnung(Umsatzsteuer umsatzsteuer)
    {
        // Returns true at the first match. If this calculation's own rate is Keine, any single
        // sub-calculation is enough. An empty list gives false.
        foreach (AbrechnungsartBerechnung b in berechnungsList)
            if (UstSatz == Umsatzsteuer.Keine || b.UstSatz == umsatzsteuer)
                return true;
        return false;
    }

    protected override bool ShouldShowInÜbersichtIntern(Umsatzsteuer umsatzsteuer, Buchungsart buchungsart)
    {
        bool show = base.ShouldShowInÜbersichtIntern(umsatzsteuer, Buchungsart);
        // Shown only if the base allows it, at least one sub-calculation exists and one of them
        // matches the VAT rate. Later checks are skipped once show is false.
        if (show)
            show = berechnungsList.Count > 0;
        if (show)
            show = ExistSubBerechnung(umsatzsteuer);
        return show;
    }

    protected override decimal getGesamtBetrag(List<CalculateItem> itemList, decimal betrag, Umsatzsteuer umsatzsteuer, Buchungsart buchungsart, decimal ustZwischenSumme, decimal zwischenGesamtSumme)
    {
        this.itemList = itemList;
        // When split, the caller's VAT rate and booking type are replaced by this calculation's
        // own values before summing.
        if (IsAufgeteilt)
        {
            umsatzsteuer = UstSatz;
            buchungsart = Buchungsart;
        }
        return base.getGesamtBetrag(itemList, betrag, umsatzsteuer, buchungsart, ustZwischenSumme, zwischenGesamtSumme);
    }

    protected override decimal getBetrag(decimal betrag, decimal ustZwischenSumme, decimal zwischenGesamtSumme)
    {
        // Example: starting from betrag 0, with two matching items of Betrag 10 and 5 and one
        // non-matching item of 7, the result is 15.
        this.itemList.ForEach(item =>
        {
            decimal addBetrag = GetItemBetrag(item);
            betrag += addBetrag;
        });
        return betrag;
    }

    protected virtual decimal GetItemBetrag(CalculateItem item)
    {
        // Items outside this grouping add 0. For a matching item created by a splittable
        // calculation, its booking amount is also added to BetragAufgeteilt, which accumulates.
        if (!AbrechnungsartBelongsTo(item))
            return 0.0000M;
        if (item.Berechnung is AufteilbareBerechnung)
            BetragAufgeteilt += item.Buchungsbetrag;
        return item.Betrag;
    }

    /// <summary>
    /// An item belongs when the VAT test passes (this rate is Keine, or equals the item's rate) and
    /// the booking test passes (booking type Undefiniert, grouped by Umsatzsteuer, or the same
    /// booking type compared by integer value).
    /// </summary>
    private bool AbrechnungsartBelongsTo(CalculateItem item) => (this.IsNoNeedUmsatzsteuer() || this.IsSameUmsatzsteuer(item)) && (this.IsNoNeedBuchungsart() || this.IsGruppiertNachUmsatzsteuer() || this.IsGruppiertNachBuchungsart(item));

    private bool IsNoNeedBuchungsart() => this.buchungsart == Buchungsart.Undefiniert;

    private bool IsNoNeedUmsatzsteuer() => this.UstSatz == Umsatzsteuer.Keine;

    private bool IsSameUmsatzsteuer(CalculateItem item) => this.UstSatz == item.Umsatzsteuer;

    private bool IsGruppiertNachUmsatzsteuer() => this.buchungsart == Buchungsart.Umsatzsteuer;

    private bool IsGruppiertNachBuchungsart(CalculateItem item) => ((int)this.buchungsart == (int)item.Buchungsart);
}
