/*
 * Rounding line for partial-payment invoices. In phase 0, initBerechnungsDefaultWerte resets the
 * state and builds a Rundung from the configured setting. In phase 1, CleanUpCalculation reads the
 * total of the last GesamtSummenBerechnung row. For partial-payment invoices it also copies VAT
 * rate, booking type and revenue account from the non-sum row with the largest amount. getBetrag
 * then returns the rounding amount net of tax and negated, and publishes it together with the
 * rounded end total in static fields. The line is needed only when a rounding setting exists, and
 * offers get no output.
 */
using System.Collections.Generic;
using System.Data;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro.Abrechnungsmodule.Standard;

public class VARundungsBerechnung : StandardAbrechnungsartBerechnung, IStaticBerechnung
{
    /// <summary>
    /// Static, so shared by all instances. Reset in phase 0 and set by getBetrag.
    /// </summary>
    public static decimal RundungsBetrag;
    public static decimal EndBetrag_Gerundet;

    private Rundung rundung;

    /// <summary>
    /// Row with the largest Betrag found in phase 1. Its ModulKontoId is reused, and without it
    /// getAusgabeBerechnung returns null.
    /// </summary>
    private AbrechnungsartBerechnung maxBetragBerechnung;

    private decimal gesamtSummePhase1;

    public override int? ModulKontoId => maxBetragBerechnung?.ModulKontoId;

    protected override void beginBerechnung()
    {
        base.beginBerechnung();
        AusgabeAktiv = !IsAngebot(); //Wenn Angebot dann keine Ausgabe auch unnötig
        BerechnungAktiv = true;
    }

    private bool IsAngebot()
    {
        return BerechnungsInfo.Ausgabe.Rechnungsart == RechnungsArten.Angebot ||
                BerechnungsInfo.Ausgabe.Rechnungsart == RechnungsArten.Angebot_Runden;
    }

    protected override AbrechnungsartBerechnung getAusgabeBerechnung(Umsatzsteuer umsatzsteuer, Buchungsart buchungsart, bool withVirtual)
    {
        if (maxBetragBerechnung != null)
            return base.getAusgabeBerechnung(umsatzsteuer, buchungsart, withVirtual);
        else
            return null;
    }

    /// <summary>
    /// Für Rundung wird kein Fehler erstellt.
    /// </summary>
    protected override string getFehlermeldung()
    {
        return null;
    }

    protected override void initBerechnungsDefaultWerte()
    {
        // State is reset only in phase 0, so the values found in phase 1 survive the later phases.
        if (AbrechnungsartBerechnung.Phase == 0)
        {
            maxBetragBerechnung = null;
            gesamtSummePhase1 = 0;

            RundungsBetrag = 0;
            EndBetrag_Gerundet = 0;

            rundung = new Rundung(GetRundung(), false);
        }
        base.initBerechnungsDefaultWerte();
    }

    protected override bool isEmpty()
    {
        base.isEmpty();
        // Empty when a partial-payment invoice found no source row, or when the rounding step for
        // the phase 1 total is zero, which includes the case of no Rundung.
        return (maxBetragBerechnung == null && IsAbschlagsAusgabe()) || GetRundBetrag() == decimal.Zero;
    }

    private decimal GetRundBetrag()
    {
        return rundung?.GetRundBetrag(gesamtSummePhase1) ?? decimal.Zero;
    }

    protected override decimal getBetrag(decimal betrag, decimal ustZwischenSumme, decimal zwischenGesamtSumme)
    {
        decimal rundBetrag = GetRundBetrag();
        // Only a positive rounding step changes betrag; otherwise the incoming value is used
        // unchanged. Rounding works on the gross total, and dividing by 1 + rate/100 gives the net
        // part. Example: a gross difference of 1.19 at rate 19 gives 1.00 net.
        if (rundBetrag > 0)
        {
            betrag = rundung.Runde(gesamtSummePhase1, rundBetrag);

            //Damit Ust stimmt
            betrag /= (1.0M + ((decimal)GetSteuersatz() / 100.0M)); //Bruttobetrag = Nettobetrag + Ust
        }
        // The line itself returns the negated amount, so the rounding reduces the total.
        RundungsBetrag = betrag;
        EndBetrag_Gerundet = gesamtSummePhase1 - betrag;
        return -betrag;
    }

    private GesamtSummenBerechnung GetGesamtSummeBerechnung(DataTable abrechnungsListeTable)
    {
        GesamtSummenBerechnung res = null;
        // Scans upward from the last row and stops at the first GesamtSummenBerechnung. Returns
        // null if there is none.
        for (int i = abrechnungsListeTable.Rows.Count - 1; i >= 0 && res == null; i--)
            res = abrechnungsListeTable.Rows[i][AusgabeBerechnungsSpaltenName] as GesamtSummenBerechnung;
        return res;
    }

    public override void CleanUpCalculation(DataTable abrechnungsListeTable, List<CalculateItem> buchungsListe)
    {
        base.CleanUpCalculation(abrechnungsListeTable, buchungsListe);

        // Runs only in phase 1, with rows present and a rounding setting configured.
        if (AbrechnungsartBerechnung.Phase == 1 && abrechnungsListeTable.Rows.Count > 0 && !string.IsNullOrEmpty(GetRundung()))
        {
            maxBetragBerechnung = null;
            GesamtSummenBerechnung gbb = GetGesamtSummeBerechnung(abrechnungsListeTable);
            gesamtSummePhase1 = gbb.GesamtBetrag;
            if (IsAbschlagsAusgabe())//Angebot ist schon raus
            {
                decimal maxbetrag = 0;
                foreach (DataRow r in abrechnungsListeTable.Rows)
                {
                    AbrechnungsartBerechnung berechnung = (AbrechnungsartBerechnung)r[AusgabeBerechnungsSpaltenName];
                    // Sum rows and advance payment rows are skipped. Only an amount above the
                    // current maximum, which starts at 0, replaces it. So with no positive amount
                    // maxBetragBerechnung stays null, and on a tie the earlier row is kept.
                    if (berechnung is SummenBerechnung || berechnung is VorschussAbschlagBerechnung)
                        continue;
                    decimal betrag = (decimal)r[BetragSpaltenName];
                    if (maxbetrag < betrag)
                    {
                        maxbetrag = betrag;
                        maxBetragBerechnung = berechnung;
                    }
                }

                if (maxBetragBerechnung != null)
                {
                    UstSatz = maxBetragBerechnung.UstSatz;
                    Buchungsart = maxBetragBerechnung.Buchungsart;
                    ErlösKontoID = maxBetragBerechnung.ErlösKontoID;
                }
            }
            else
                UstSatz = Umsatzsteuer.Keine; //Wegen der Rundung
        }
    }

    private bool IsAbschlagsAusgabe()
    {
        return BerechnungsInfo.Ausgabe.Rechnungsart == RechnungsArten.Abschlagsrechnung;
    }

    [System.ComponentModel.Browsable(false)]
    public bool AutoRemove => !IsNeeded;

    private string GetRundung()
    {
        // Only partial-payment invoices have a rounding setting. Every other invoice type gets
        // null, which makes IsNeeded false and AutoRemove true.
        return BerechnungsInfo.Ausgabe.Rechnungsart == RechnungsArten.Abschlagsrechnung ?
                GEObüroMain.GBEinstellungen.AnAbschlagsrechnungsRundungen :
                null;
    }

    [System.ComponentModel.Browsable(false)]
    public bool IsNeeded
    {
        get
        {
            return !string.IsNullOrEmpty(GetRundung());
        }
    }

    public void Add(AbrechnungsartBerechnung berechnung)
    {
    }

    public void Reset()
    {
    }
}
