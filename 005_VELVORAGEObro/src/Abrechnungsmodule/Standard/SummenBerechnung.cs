/*
 * Sum line over the selected result rows that also reports net and VAT portions. getGesamtBetrag
 * gets the total through the row-list base and stores the items. In single split mode it copies
 * BuchungsBetrag into Betrag. It then either takes BuchungsBetrag as the net amount, for the GUIDs
 * flagged netto in initArtikelstamm, or adds up net and VAT from matching sub-calculations,
 * descending into non-empty advance payment calculations. A virtual instance whose values are zero
 * reads them from its SummenBerechnung owner. Certain GUIDs suppress the output row unless mixed
 * VAT rates occur, and netto GUIDs get an error message when the split total and the booked total
 * differ.
 */
using System;
using System.Collections.Generic;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.IO.Kommandos;
using System.Data;
using System.Xml.Serialization;
using VELVORA.GEObüro.Abrechnungsmodule.Base;

namespace VELVORA.GEObüro.Abrechnungsmodule.Standard;

[XmlInclude(typeof(GesamtSummenBerechnung))]
[XmlInclude(typeof(BruttoSummenBerechnung))]
public class SummenBerechnung : RowListBerechnung, INettoUstBetrag
{
    /// <summary>
    /// Own copy of the item list from getGesamtBetrag, read by HasAusgabeRow and getFehlermeldung.
    /// It is null before the first calculation.
    /// </summary>
    private List<CalculateItem> itemList;
    /// <summary>
    /// Set in initArtikelstamm for three specific GUIDs. It switches on net mode and the sum check
    /// in getFehlermeldung.
    /// </summary>
    private bool netto;

    [MoneyNachkommastellenKommando]
    public override decimal Betrag
    {
        get { return base.Betrag; }
        set { base.Betrag = value; }
    }

    private decimal nettoBetrag;
    [XmlIgnore]
    public decimal NettoBetrag
    {
        // A zero value counts as unset. A virtual instance with a SummenBerechnung owner then
        // reads the owner's field, and every other instance gets 0.
        get => nettoBetrag != 0 ? nettoBetrag : this.GetValueFromOwner(b => b.nettoBetrag, 0);
        private set
        {
            nettoBetrag = value;
        }
    }

    private decimal ustBetrag;
    [XmlIgnore]
    public decimal UstBetrag
    {
        get => ustBetrag != 0 ? ustBetrag : this.GetValueFromOwner(b => b.ustBetrag, 0);
        private set
        {
            ustBetrag = value;
        }
    }

    [XmlIgnore]
    public decimal NettoBetragAusgabe => NettoBetrag;

    [XmlIgnore]
    public decimal UstBetragAusgabe => UstBetrag;

    private bool existAbschlag;
    [XmlIgnore]
    public bool ExistAbschlag
    {
        // false counts as unset in the same way, so a virtual copy inherits true from its owner.
        get => existAbschlag ? existAbschlag : this.GetValueFromOwner(b => b.existAbschlag, false);

        private set
        {
            existAbschlag = value;
        }
    }

    private T GetValueFromOwner<T>(Func<SummenBerechnung, T> valueOfOwner, T defaultValue)
    {
        // Only virtual instances whose owner is a SummenBerechnung delegate; all others get
        // defaultValue.
        if (IsVirtual && this.Owner is SummenBerechnung owner)
            return valueOfOwner(owner);
        return defaultValue;
    }

    public SummenBerechnung()
    {
        BuchungAktiv = false;
    }

    protected override void SetStatus(AbrechnungsartBerechnung berechnung, Status status)
    {
        base.SetStatus(berechnung, status);
        // BuchungAktiv is forced back to false after every status change, keeping it off as set in
        // the constructor.
        BuchungAktiv = false;
    }

    protected override void initArtikelstamm(Guid ownerArtikelstammGuid, bool refresh)
    {
        base.initArtikelstamm(ownerArtikelstammGuid, refresh);
        string guidStr = GUID.ToString();

        // The GUID is compared as a string. Matching one of these three enables net mode. The last
        // one also appears in HasAusgabeRow and IsAufgeteilteSummenUstFreiBerechnung.
        if (guidStr == "b2b6ebc9-376c-4598-ac5d-727bcf3da81a" ||
            guidStr == "25d85dd2-4641-4c1a-a81a-3686bcd1f3f4" ||
            guidStr == "5bdec04c-b5f2-48ad-9dcb-cdabefd43d30")

            netto = true;
    }

    protected override bool ShouldCreateAufteilungsberechnung()
    {
        return false;
    }

    protected override bool isEmpty()
    {
        // Empty when no rows are selected, or when every sub-calculation is empty. The loop stops
        // at the first non-empty one.
        bool res = Rows.Length == 0;
        if (!res)
        {
            res = true;
            foreach (AbrechnungsartBerechnung berechnung in Unterberechnungen)
            {
                res &= berechnung.IsEmptyState;
                if (!res)
                    break;
            }
        }
        return res;
    }

    protected override void initBerechnungsDefaultWerte()
    {
        base.initBerechnungsDefaultWerte();
        NettoBetrag = 0;
        UstBetrag = 0;
        ExistAbschlag = false;
    }

    protected override void beginBerechnung()
    {
        base.beginBerechnung();
        // The split calculation is switched off at the start of each run.
        if (AufteilungsBerechnung != null)
            AufteilungsBerechnung.AufteilungAktiv = false;
    }

    protected override decimal GetBetragOhneAufteilung(List<CalculateItem> itemList)
    {
        // Returns Betrag as it is and ignores the item list.
        return Betrag;
    }

    public override DataRow CreateAusgabeRow(Umsatzsteuer umsatzsteuer, DataTable table, DataRow shortlistRow)
    {
        // When HasAusgabeRow says no, no row is created and the caller receives null.
        if (!this.HasAusgabeRow())
            return null;
        return base.CreateAusgabeRow(umsatzsteuer, table, shortlistRow);
    }

    private bool HasAusgabeRow()
    {
        bool res = true;

        // The cost-bearer case of the special GUID always gets a row. For the three listed GUIDs,
        // a row appears only if there are items with this VAT rate and also items with another
        // rate. Example: rates {Normal, Normal} with UstSatz Normal leave nurDieseMwSt true, so
        // there is no row. {Normal, Frei} gives a row. An empty item list gives no row.
        if (!IsAufgeteilteSummenUstFreiBerechnung())
        {
            string guidStr = GUID.ToString();

            if (guidStr == "4e529120-40d0-4e87-bf6f-d7bbf4f25205" ||
                guidStr == "916538db-fe18-49d1-b126-fc44576f4e8b" ||
                guidStr == "5bdec04c-b5f2-48ad-9dcb-cdabefd43d30")
            {
                bool einExistiert = false;
                bool nurDieseMwSt = true;
                foreach (CalculateItem item in itemList)
                {
                    if (item.Umsatzsteuer == UstSatz)
                        einExistiert = true;
                    else
                        nurDieseMwSt = false;

                    // Both facts are settled once one matching item and one non-matching item have
                    // been seen.
                    if (einExistiert && !nurDieseMwSt)
                        break;
                }
                res = !nurDieseMwSt && einExistiert;
            }
        }

        return res;
    }

    protected override decimal getGesamtBetrag(List<CalculateItem> itemList, decimal betrag, Umsatzsteuer umsatzsteuer, Buchungsart buchungsart, decimal ustZwischenSumme, decimal zwischenGesamtSumme)
    {
        this.itemList = itemList;
        betrag = base.getGesamtBetrag(itemList, betrag, umsatzsteuer, buchungsart, ustZwischenSumme, zwischenGesamtSumme);

        // In single split mode the shown Betrag is overwritten with BuchungsBetrag. The returned
        // total is unaffected.
        if (AufteilungsManager.AufteilungsArt == AufteilungsManager.AUFTEILUNGSART.Einzeln)
            Betrag = BuchungsBetrag;

        if (netto)
            NettoBetrag = BuchungsBetrag;
        else
            CalcNettoUstBetrag();

        return betrag;
    }

    private void CalcNettoUstBetrag()
    {
        // The totals are cleared first, because CalcNettoUstBetragFrom adds to the fields.
        NettoBetrag = 0;
        UstBetrag = 0;
        ExistAbschlag = false;
        CalcNettoUstBetragFrom(Unterberechnungen);
    }

    private void CalcNettoUstBetragFrom(IEnumerable<AbrechnungsartBerechnung> berechnungen)
    {
        if (berechnungen == null)
            return;
        foreach (var berechnung in berechnungen)
        {
            // A sub-calculation counts when its VAT rate equals this one, or when this sum has
            // rate Keine. A non-empty advance payment calculation sets ExistAbschlag, and its
            // children and virtual children are then summed recursively under the same rule.
            if (this.IsSelberUstSatz(berechnung) || this.IsGesamtBerechnung())
            {
                if (berechnung is INettoUstBetrag nettoUstBetragBerechnung)
                {
                    nettoBetrag += nettoUstBetragBerechnung.NettoBetrag;
                    ustBetrag += nettoUstBetragBerechnung.UstBetrag;
                }
                if (berechnung is VorschussAbschlagBerechnung && !berechnung.IsEmptyState)
                {
                    ExistAbschlag = true;
                    CalcNettoUstBetragFrom(berechnung.Children);
                    CalcNettoUstBetragFrom(berechnung.VirtualChildren);
                }
            }
        }
    }

    private bool IsSelberUstSatz(AbrechnungsartBerechnung item) => item.UstSatz == this.UstSatz;

    private bool IsGesamtBerechnung() => UstSatz == Umsatzsteuer.Keine;

    protected override string getFehlermeldung()
    {
        string baseMessage = base.getFehlermeldung();
        if (netto)
        {
            // Adds the booking amounts of items with this VAT rate, or of all items when
            // UstAbrechnung_ is keine. The sum is compared with BetragAufgeteilt, and a mismatch
            // replaces the base message.
            decimal buchungsSumme = 0;
            foreach (CalculateItem item in itemList)
            {
                if (item.Umsatzsteuer == this.UstSatz || BerechnungsInfo.UstAbrechnung_ == UstAbrechnung.keine)
                    buchungsSumme += item.Buchungsbetrag;
            }

            if (BetragAufgeteilt != buchungsSumme)
                baseMessage = string.Format("Die Summe der Rechnungsbeträge ({0}) ist nicht gleich den Buchungsbeträgen ({1}).", BetragAufgeteilt, buchungsSumme);
        }
        return baseMessage;
    }

    private bool IsAufgeteilteSummenUstFreiBerechnung()
    {
        // True only when KostenträgerID is not -1 and this is the one special GUID.
        if (BerechnungsInfo.KostenträgerID != -1)
            return GUID.ToString() == "5bdec04c-b5f2-48ad-9dcb-cdabefd43d30";
        return false;
    }

    public override object Clone()
    {
        SummenBerechnung res = (SummenBerechnung)base.Clone();
        // The value is read through the getter, so a virtual source passes its owner's flag on to
        // the clone.
        res.ExistAbschlag = ExistAbschlag;
        return res;
    }
}
