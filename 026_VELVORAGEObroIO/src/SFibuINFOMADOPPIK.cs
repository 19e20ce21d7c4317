/*
 * Exports invoices as a pipe-separated text file for the Infoma Doppik bookkeeping interface, and
 * keeps an HTML report and a control list alongside it. OpenBuchFile names the file from the
 * settings and a running file number. BuchePosten is called per posting and adds its amount into
 * one bucket per VAT rate in plist. FlushRechnung then writes one header record before the first
 * invoice. For each invoice it writes one finance record with the bucket total, one
 * counter-account record per non-zero bucket, and optionally a master-data record, then clears the
 * buckets. CloseBuchFile advances the stored file number after a successful final run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using VELVORA.Core;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Contracts.IO;
using VELVORA.GEObüro.Contracts.SFibu.Data;
using VELVORA.GEObüro.Contracts.SFibu.IO;

namespace VELVORA.GEObüro.IO;

/// <summary>
/// Exportsschnittstelle für Infoma Doppik buchhalter FX
/// </summary>
public class SFibuINFOMADOPPIK : AutoBuchzeichen
{
    /// <summary>
    /// Used only to build the error message text when an invoice row has no customer number.
    /// </summary>
    private readonly IAdresse adresse;
    private readonly IInfomaDoppikData infomaDoppikData;
    /// <summary>
    /// Settings snapshot; OpenBuchFile reloads it after a possible reset, so values read before
    /// that call may be stale.
    /// </summary>
    private IINFOMADOPPIKEinstellungen pInData;
    /// <summary>
    /// Makes sure the header record "0|" is written only once per instance, right before the first
    /// invoice that is written.
    /// </summary>
    private bool kopfWritten;
    private IReportList report;
    /// <summary>
    /// Base name shared by the ".txt" export and the ".html" report; it is set in OpenBuchFile.
    /// </summary>
    private string buchFileName;
    /// <summary>
    /// Maps a VAT rate to an index into slash-separated setting values; see GetStringByUst.
    /// </summary>
    private readonly IDictionary<float, int> ustDictionary;

    /// <summary>
    /// Automatic Abgabeart handling applies only with the Standard external document number format;
    /// other formats put the Abgabeart into the Buchzeichen itself.
    /// </summary>
    public override bool AbgabeartAuto => pInData.ExterneBelegnummerFormat == ExterneBelegnummerFormate.Standard && base.AbgabeartAuto;

    /// <summary>
    /// Run number kept in the database; dbSatzNummer++ reads it through the getter and writes the
    /// incremented value back through the setter.
    /// </summary>
    private int dbSatzNummer
    {
        get
        {
            if (infomaDoppikData.ExistInfomaDoppikNr())
            {
                var nr = infomaDoppikData.GetInfomaDoppikNr();
                // A stored value that is empty or not a string stops the export instead of writing
                // a wrong run number.
                if (string.IsNullOrEmpty(nr as string)) throw new ApplicationException("Unerwarteter Fehler beim lesen der InfomaDoppikNr aus den Parametern der Datenbank.");
                return int.Parse(nr as string);
            }
            else
            {
                // On first use a default entry is created and 1 is returned, so the first header
                // gets 1 and the setter then stores 2.
                infomaDoppikData.InsertDefaultInfomaDoppikNr();
                return 1;
            }
        }
        set => infomaDoppikData.UpdateInfomaDoppikNr(value);
    }

    /// <summary>
    /// Separate running numbers for finance, counter-account and master-data records. Each starts
    /// at 10000 and grows by 10000 per written record, e.g. 10000, 20000, 30000, and is never reset
    /// during the instance's lifetime.
    /// </summary>
    private int finanzLfndNr = 10000;
    private int gegenLfndNr = 10000;
    private int stammLfndNr = 10000;

    /// <summary>
    /// Posting rows as changed by BuchePosten; WriteReport passes them to the control list.
    /// </summary>
    private List<DataRow> kontrolliste = [];
    /// <summary>
    /// Holds UstSatzPosten buckets for the invoice being built; BuchePosten fills it and
    /// FlushRechnung consumes and clears it.
    /// </summary>
    private ArrayList plist = [];
    /// <summary>
    /// One bucket per VAT rate within an invoice; konto is the account name of the first posting
    /// seen with that rate.
    /// </summary>
    protected class UstSatzPosten
    {
        public decimal Betrag;
        public float ustSatz;
        public string konto = "";

    }

    public SFibuINFOMADOPPIK(ISFibuParameter parameter, ISFibuData fibuData, IInfomaDoppikData infomaDoppikData, IAdressDataManager adressDataManager, IAdresse adresse, IReportList report, IDictionary<float, int> ustDictionary)
        : base(parameter, fibuData, adressDataManager)
    {
        this.ustDictionary = ustDictionary;
        this.report = report;
        this.infomaDoppikData = infomaDoppikData;
        this.adresse = adresse;
        pInData = parameter.SFibuInfomaDoppikEinstellungenDef;

        // The output encoding comes from the interface settings rather than a fixed value.
        encoding = GetEncoding(pInData.FileEncoding);
    }

    /// <summary>
    /// The report file name depends on buchFileName, which OpenBuchFile sets.
    /// </summary>
    protected override void PrepareTable(DataTable table)
    {
        base.PrepareTable(table);
        report.Create(table, GetFibuPfad(buchFileName + ".html"), true);
    }

    /// <summary>
    /// With a non-standard format the Buchzeichen is "customer.abgabeart.invoice", e.g. customer
    /// 123, Abgabeart 4 and invoice 5 give "123.4.5"; a null abgabeartId puts 0 in the middle.
    /// </summary>
    public override string GetBuchzeichen(bool onlyFormat, string? abgabeartId, int auftragId, int auftragsArt, int adressId,
        long rechnungsNummer)
    {
        if (parameter.SFibuInfomaDoppikEinstellungenDef.ExterneBelegnummerFormat == ExterneBelegnummerFormate.Standard)
            return base.GetBuchzeichen(onlyFormat, abgabeartId, auftragId, auftragsArt, adressId, rechnungsNummer);

        // This path needs fibuData to also implement IInfomaDoppikData, otherwise the cast throws
        // InvalidCastException.
        var infomaFibu = (IInfomaDoppikData)fibuData;
        var kundenNummer = infomaFibu.GetKundenNummer(adressId);
        var abgabeart = abgabeartId is not null ? infomaFibu.GetAbgabeart(abgabeartId) : 0;

        return $"{kundenNummer}.{abgabeart}.{rechnungsNummer}";
    }

    /// <summary>
    /// The simple form is the number zero-padded to six digits, e.g. 42 gives "000042"; otherwise
    /// the base format is used.
    /// </summary>
    protected override string getBuchzeichen(int abgabeart, int buchzeichennr)
    {
        if (pInData.EinfachesBuchungszeichen)
            return $"{buchzeichennr:d6}";
        else
            return base.getBuchzeichen(abgabeart, buchzeichennr);
    }

    protected override void CheckBuchzeichen(string buchzeichen)
    {
        // An empty Buchzeichen is accepted without a message.
        if (buchzeichen.Length == 0)
        {
            return;
        }

        // Only shows a warning; a value longer than 16 characters is still kept.
        if (buchzeichen.Length > 16)
        {
            parameter.ShowErrorMessage("Achtung! Mehr als 16 Zeichen eingegeben.", "SFibuInfomaDoppik");
        }
    }

    protected override void OpenBuchFile(string fname)
    {
        // A final run starts from freshly reset settings, so the reload below picks up the values
        // that were reset.
        if (endgültig)
            parameter.ResetEinstellungen();

        pInData = parameter.SFibuInfomaDoppikEinstellungenDef;

        // For example, prefix "X", Abgabeart "GS" and file number 7 give "XKSGSIMP7", written as
        // "XKSGSIMP7.txt".
        buchFileName = $"{pInData.DateiNamePräfix}KS{pInData.AbgabenArt}IMP{GetDateiNr()}";

        fname = buchFileName + ".txt";
        base.OpenBuchFile(fname);
    }

    /// <summary>
    /// Adds one posting to the VAT-rate bucket of the current invoice and stores the row for the
    /// control list. Rows without a Buchungszeichen are skipped completely. The ustSatz column must
    /// hold a float for the casts to succeed.
    /// </summary>
    protected override void BuchePosten(DataRow fibuRow)
    {
        if (string.IsNullOrEmpty(fibuRow["Buchungszeichen"] as string))
        {
            return;
        }

        int i;
        UstSatzPosten? posten = null;
        // Linear search by exact float equality; when nothing matches, i ends equal to
        // plist.Count, which is tested below.
        for (i = 0; i < plist.Count; i++)
        {
            posten = (UstSatzPosten)plist[i];
            if (posten.ustSatz == (float)fibuRow["ustSatz"])
            {
                break;
            }
        }

        var storno = CreateRechnungsStorno(fibuRow);

        // A new rate opens a bucket. Cancelled invoices add negated amounts, so a cancelled
        // posting of 100 adds -100.
        if (i >= plist.Count)
        {
            posten = new UstSatzPosten {
                ustSatz = (float)fibuRow["ustSatz"],
                konto = fibuRow.IsNull("kontoname") ? "" : (string)fibuRow["kontoname"],
                Betrag = ((decimal)fibuRow["betrag"]) * (storno.IsStorniert ? -1 : 1)
            };
            plist.Add(posten);
        }
        else
        {
            posten!.Betrag += ((decimal)fibuRow["betrag"]) * (storno.IsStorniert ? -1 : 1);
        }

        // The row is zeroed only after its amount went into the bucket. The bucket keeps the full
        // amount, while the control-list row shows 0 for postings that carry VAT.
        if (fibuRow["Ust"] is decimal && (decimal)fibuRow["Ust"] != decimal.Zero)
        {
            fibuRow["betrag"] = 0;
        }

        // Flips the signs of the stored row for cancellations, so the control list shows them
        // negated.
        if (storno.IsStorniert)
        {
            fibuRow["Betrag"] = -(decimal)fibuRow["betrag"];
            fibuRow["Ust"] = -(decimal)fibuRow["ust"];
        }


        kontrolliste.Add(fibuRow);
    }

    protected override string GetKontrollListeBuchungszeichenPräfix()
    {
        if (!string.IsNullOrEmpty(pInData.BuchungszeichenPräfix))
        {
            return pInData.BuchungszeichenPräfix;
        }

        return "";
    }


    /// <summary>
    /// Writes all records for one invoice from the buckets filled by BuchePosten. An invoice
    /// without a Buchungszeichen writes nothing.
    /// </summary>
    protected override void FlushRechnung(DataRow fibuRow)
    {
        DateTime rechDatum = (DateTime)fibuRow["RechDatum"];
        DateTime? rechFrist = fibuRow.IsNull("RechFrist") ? null : (DateTime)fibuRow["RechFrist"];
        RechnungsStorno storno = CreateRechnungsStorno(fibuRow);

        var isStorniert = storno.IsStorniert;

        if (string.IsNullOrEmpty(fibuRow["Buchungszeichen"] as string))
        {
            return;
        }

        // The header is deferred until the first invoice that is actually written, so an export
        // without invoices produces no header.
        if (!kopfWritten)
        {
            schreibeKopfsatz();
            writeLineFeed();
            kopfWritten = true;
        }

        decimal sum = default;
        float satz = 0;

        // Sums every bucket and takes the first positive VAT rate as the finance record's rate.
        // With buckets 0 % and 19 % the rate is 19; with only 0 % buckets it stays 0.
        foreach (UstSatzPosten posten in plist)
        {
            sum += posten.Betrag;
            if ((satz == 0) && (posten.ustSatz > 0))
            {
                satz = posten.ustSatz;
            }
        }

        schreibeFinanzbuchhaltungssatz(fibuRow, sum, satz);
        writeLineFeed();
        // Buckets that net to zero, e.g. +50 and -50, get no counter-account record.
        for (int i = 0; i < plist.Count; i++)
        {
            UstSatzPosten posten = plist[i] as UstSatzPosten;
            if (posten.Betrag != decimal.Zero)
            {
                schreibeGegenkontosatz(fibuRow, posten.Betrag, posten.ustSatz, posten.konto);
                writeLineFeed();
                posten.Betrag = default;
            }
        }

        // A master-data record follows the invoice only when master-data output is enabled.
        if (pInData.Stammdaten.Aktiv)
        {
            schreibeStammdatensatz(fibuRow);
            writeLineFeed();
        }
        // Emptying the list starts the next invoice with no buckets.
        plist.Clear();
    }

    /// <summary>
    /// A cancellation gets a derived number, the cancelled invoice number times 10 plus 1, e.g.
    /// 4711 gives 47111. A null number formats as an empty string.
    /// </summary>
    private string GetBelegnummer(RechnungsStorno storno)
    {
        long? rn = storno.IsStorniert
            ? storno.StornierteRechnungsNr * 10 + 1
            : storno.RechnungsNummer;

        return rn.ToString();
    }

    /// <summary>
    /// Header record: type 0, Abgabeart cut to 10 characters, database run number, current date and
    /// time, first character of the address-update setting, two empty fields and two flags.
    /// </summary>
    private void schreibeKopfsatz()
    {
        write("0|");
        write("{0}|", subString(pInData.AbgabenArt, 0, 10));
        // Post-increment persists the next run number right away, so every header consumes one
        // number even if the export fails later.
        write("{0}|", dbSatzNummer++);
        write("{0}|", DateTime.Now.ToShortDateString());
        write("{0}|", DateTime.Now.ToShortTimeString());
        write("{0}|", subString(pInData.AdressFortschreibung.ToString(), 0, 1));
        write("|");
        write("|");
        write("{0}|", pInData.NurAdressfortschreibung);
        write("{0}|", pInData.ZusAlsAdresse);

    }

    /// <summary>
    /// Replaces every "$r" in the configured description with the invoice number, e.g. "Rechnung
    /// $r" and 815 give "Rechnung 815".
    /// </summary>
    private string GetBeschreibung(DataRow FibuRow)
    {
        int rechnungsNummer = (int)FibuRow["nummer"];
        return pInData.Beschreibung.Replace("$r", rechnungsNummer.ToString());
    }

    /// <summary>
    /// Finance record (type 1) for one invoice; betrag is the bucket total and mwst the chosen
    /// rate. Field order and count follow the comments on each write and must stay in step with the
    /// import format.
    /// </summary>
    private void schreibeFinanzbuchhaltungssatz(DataRow FibuRow, decimal betrag, float mwst)
    {
        var storno = CreateRechnungsStorno(FibuRow);

        // Removes every "." from the N2 text. With a culture using "." for grouping, 1234.5
        // becomes "1.234,50" and then "1234,50". Bucket totals of cancellations are already
        // negative, so negating them writes a positive amount.
        string? kurztext = (storno.IsStorniert ? -betrag : betrag).ToString("N2").Replace(".", "");
        string? belegnummer = GetBelegnummer(storno);

        string? kundennummer = FibuRow["Kundennummer"].ToString();
        // Without master-data output the customer number is the only account reference, so a
        // missing one aborts the export and names the address.
        if (!pInData.Stammdaten.Aktiv && string.IsNullOrEmpty(kundennummer))
        {
            adresse.ID = (int)FibuRow["#Adresse"];
            throw new ApplicationException(string.Format(RM.T("Adresse {0} ist kein Kunde."), adresse.Anschrift()));
        }
        write("1|");                                                    // SAT-Art
        write("{0}|", finanzLfndNr); finanzLfndNr += 10000;             // SAT-LfndNr
        // 1 for a normal invoice, 2 for a cancellation.
        write("{0}|", 1 + (storno.IsStorniert ? 1 : 0));                // Satzart  1=normal 2=Storno
        write("{0}|", subString(pInData.NummernPräfix + belegnummer, 0, 20));    // RechNr
        write("{0}|", GetExterneBelegnummer(FibuRow));                  // Externe Belegnummer
        write("{0}|", storno.IsStorniert ? 1 : 0);                      // IsStorno
        write("{0}|", ((DateTime)FibuRow["RechDatum"]).ToShortDateString());                // Rechnungsdatum
        write("{0}|", ((DateTime)FibuRow["BelegDatum"]).ToShortDateString());               // Belegdatum
        write("1|");                                                    // Buchungskreis (z.Z. 1)
        // Only one of the two following columns is filled, depending on KontonummerExtern; the
        // other stays empty so the column positions do not shift.
        string? konto = GetExterneKontonummer(FibuRow, kundennummer);  // Kontoart
        konto = subString(konto, 0, 30);
        if (pInData.KontonummerExtern)
        {
            write("|");                                                 // Kontonummer (intern) nicht übergeben
            write("{0}|", konto);                                       // Kontonummer (extern) übergeben
        }
        else
        {
            write("{0}|", konto);                                       // Kontonummer (intern)
            write("|");                                                 // Kontonummer (extern) nicht übergeben
        }

        write("{0}|", 0);                                               // Zeilennummer (Position im Beleg)

        // These settings blank a field instead of dropping it, so later columns keep their
        // positions.
        if (pInData.OhneMwst)
        {
            write("|");                                                 // MWST-Satz nicht übergeben
        }
        else
        {
            write("{0:N2}|", mwst);                                     // MWST-Satz
        }

        if (pInData.OhneMwstBerechnungsart)
        {
            write("|");
        }
        else
        {
            write("0|");                                                // Bruttobetrag?   0
        }
        write(kurztext + "|");                                          // Deckungsbeitrag
        string? beschreibung;
        if (!string.IsNullOrEmpty(pInData.Beschreibung))
        {
            beschreibung = GetBeschreibung(FibuRow);
        }
        else
        {
            beschreibung = FibuRow["auftragsart"].ToString().Replace("ß", "ss");
        }
        write("{0}|", subString(beschreibung, 0, 50));                  // Belegbeschreibung
        write("{0}|", "EUR");                                           // Währungs-Code
        // The due date falls back to ParentFrist when RechFrist is null; anything that is not a
        // DateTime is written as empty.
        object? wv = FibuRow.IsNull("RechFrist") ? FibuRow["ParentFrist"] : FibuRow["RechFrist"];
        write("{0}|", wv is DateTime ? ((DateTime)wv).ToShortDateString() : ""); // WertStellung
        write("|");                                                     // RoNummer;
        write("|");                                                     // AuszugsNummer;
        // Writes 2 for rows flagged öffentlich_rechtlich and 0 for all others.
        write("{0}|", (bool)FibuRow["öffentlich_rechtlich"] ? 2 : 0);   // userInt1
        write("|");                                                     // userInt2
        write("{0}|", storno.IsStorniert ? parameter.SFibuInfomaDoppikEinstellungenDef.StornoNr.ToString() : ""); // userInt3
        // Cancellations refer back to the cancelled invoice number unless that is switched off in
        // the settings.
        write("{0}|", (storno.IsStorniert && !pInData.AusgleichBelegnrUnterdrücken) ? subString(storno.StornierteRechnungsNr.ToString(), 0, 20) : ""); // userString1
        write("{0}|", storno.IsStorniert ? subString(GetBuchungszeichen(FibuRow), 0, 20) : ""); // userString2
        string? kostenstelle = pInData.Feld26Ausgeben ? subString(GetKostenstelle(), 0, 20) : "";
        write("{0}|", kostenstelle);                                    // userdims3
        string kostenträger = parameter.SFibuInfomaDoppikEinstellungenDef.Feld27Ausgeben ? subString(pInData.Kostenträgernummer, 0, 20) : string.Empty;
        write("{0}|", kostenträger);                                    // userdims6
        write("|");                                                     // userdims7
        write("|");                                                     // userdims10
        write("{0}|", pInData.Zeitstempel ? $"{DateTime.Now.ToShortDateString()} {DateTime.Now.ToShortTimeString()}" : ""); // userdims8
        write("{0}|", subString(pInData.GemeindeNr, 0, 4));             // userdims9
        string? kundenNummer = "";
        // With master data the address ID is used, prefixed; without it the account number is
        // used. Both are cut to six characters and zero-padded, e.g. "42" gives "000042".
        if (pInData.AdressnummerAusgeben)
            kundenNummer = pInData.Stammdaten.Aktiv ?
                pInData.NummernPräfix + subString(FibuRow["AdressID"].ToString(), 0, 6).PadLeft(6, '0') :
                subString(FibuRow["Kontonummer"].ToString(), 0, 6).PadLeft(6, '0');
        write("{0}|", kundenNummer);                                    // userdims1
        // GetAbgabeart returns the field together with its separator, so it is written directly.
        write(GetAbgabeart(FibuRow));                                   // userdims2
        write("|");                                                     // userdims3
        write("{0}|", pInData.Veranlagungsjahr);                        // userdims4
        write("|");                                                     // userdims5
        write("|");                                                     // userdims6
        write("|");                                                     // userdims7
        write("|");                                                     // userdims8
        write("{0}|", pInData.Zahlungsformcode);                        // userdims9
        write("|");                                                     // userdims10
        if (string.IsNullOrWhiteSpace(parameter.SFibuInfomaDoppikEinstellungenDef.Mahnart))
        {
            write("|");                                                 // userdims11
        }
        else
        {
            write("{0}|", parameter.SFibuInfomaDoppikEinstellungenDef.Mahnart); // userdims11
        }
        if (pInData.ForderungsartAusgeben)
            write("0|");                                                    // userdims12
        else
            write("|");                                                     // userdims12
        write("|");                                                     // userdims13
        write("|");                                                     // userdims14
        write("|");                                                     // userdims15
        write("|");                                                     // userint4
        write("|");                                                     // skssatz
        write("|");                                                     // userString3
        write("|");                                                     // userString4
        write("|");                                                     // userString5
        write("|");                                                     // userString6
        write("|");                                                     // userString7
        write("|");                                                     // userString8
        write("|");                                                     // userString9
        write("|");                                                     // userString10
        write("|");
        write("|");
        write("|");
        write("{0}|", pInData.KassenzeichenAusgeben ? subString(GetBuchungszeichen(FibuRow), 0, 27) : ""); // userString15
        write("|");                                                     // userString20
        write("|");                                                     // userString21
        write("|");                                                     // userString22
        write("|");                                                     // userString32
    }
    /// <summary>
    /// Strips every dot from the row's Buchungszeichen, e.g. "12.345.6" gives "123456".
    /// </summary>
    private string GetBuchungszeichen(DataRow FibuRow)
    {
        string? buchungszeichen;
        buchungszeichen = FibuRow["buchungszeichen"].ToString();
        return buchungszeichen.Replace(".", "");
    }

    /// <summary>
    /// In ExterneBelegnummer mode the account number is the prefix plus a six-digit padded customer
    /// number, or the padded address ID when master data is active. In any other mode it is the
    /// prefixed Buchungszeichen.
    /// </summary>
    private string GetExterneKontonummer(DataRow row, string kundennummer)
    {
        if (pInData.ExterneKontonummer == ExterneBelegnummerAusgabe.ExterneBelegnummer)
        {
            if (!pInData.Stammdaten.Aktiv)
            {
                return pInData.NummernPräfix + subString(kundennummer, 0, 6).PadLeft(6, '0');
            }
            else
            {
                return pInData.NummernPräfix + subString(row["AdressID"].ToString().PadLeft(6, '0'), 0, 20);
            }
        }
        return GetBuchungszeichenMitPräfix(row);
    }

    /// <summary>
    /// Returns the Abgabeart number, its name, or nothing, always followed by the "|" separator.
    /// </summary>
    private string GetAbgabeart(DataRow FibuRow)
    {
        return pInData.AbgabeartAusgeben switch
        {
            AbgabeartAusgabe.Nummer => $"{FibuRow["Abgabeart"]}|",
            AbgabeartAusgabe.Bezeichnung => $"{FibuRow["AbgabeartName"]}|",
            _ => "|",
        };
    }

    /// <summary>
    /// Standard format gives the prefixed Buchungszeichen; otherwise
    /// "Kundennummer.Abgabeart.Nummer" is used, like GetBuchzeichen. Both are cut to 20 characters.
    /// </summary>
    private string GetExterneBelegnummer(DataRow fibuRow)
    {
        if (parameter.SFibuInfomaDoppikEinstellungenDef.ExterneBelegnummerFormat == ExterneBelegnummerFormate.Standard)
            return subString(GetBuchungszeichenMitPräfix(fibuRow), 0, 20);
        else
            return subString($"{fibuRow["Kundennummer"]}.{fibuRow["Abgabeart"]}.{fibuRow["Nummer"]}", 0, 20);
    }

    private string GetBuchungszeichenMitPräfix(DataRow fibuRow)
    {
        return pInData.BuchungszeichenPräfix + GetBuchungszeichen(fibuRow);
    }

    /// <summary>
    /// Picks one part of a "/"-separated setting by VAT rate. With "4000/4100/4200" a rate mapped
    /// to 1 gives "4100", a rate mapped to 5 is clamped to "4200", and an unmapped rate gives
    /// "4000". A value without "/" is returned whole.
    /// </summary>
    private string GetStringByUst(string entry, float ustSatz)
    {
        var parts = entry.Split("/".ToCharArray());
        int part;

        if (!ustDictionary.TryGetValue(ustSatz, out part))
        {
            part = 0;
        }
        if (part > parts.Length - 1)
        {
            part = parts.Length - 1;
        }

        return parts[part];
    }

    /// <summary>
    /// Counter-account record (type 2) for one VAT-rate bucket, with its own running number and the
    /// same Belegnummer as the finance record.
    /// </summary>
    private void schreibeGegenkontosatz(DataRow FibuRow, decimal betrag, float ustSatz, string kontoName)
    {
        var storno = CreateRechnungsStorno(FibuRow);

        // The opposite sign of the finance record: a normal bucket of 100 is written as "-100,00"
        // here and "100,00" there.
        string kurztext = (storno.IsStorniert ? betrag : -betrag).ToString("N2").Replace(".", "");
        string belegnummer = GetBelegnummer(storno);

        string? kostenträgercode = string.Empty;

        // Rows flagged IsAuftragUserdaten take account, cost centre and cost unit from the row,
        // chosen per VAT rate. Other rows use the interface settings.
        var isFirmaAllowed = (bool)FibuRow["IsAuftragUserdaten"];

        string? sachkonto = FibuRow["Sachkonto"].ToString();
        string? sachkonto2 = GetStringByUst(sachkonto, ustSatz);
        // If the row's account has no usable part for this rate, the configured account is used
        // instead.
        string? konto = isFirmaAllowed && !string.IsNullOrEmpty(sachkonto2)
            ? sachkonto2
            : GetSachkontoUndKostenträger(FibuRow, kontoName, out kostenträgercode);

        string? kostenstelle = isFirmaAllowed ? FibuRow["KostenstellenCode"].ToString() : GetKostenstelle();

        // For flagged rows the cost unit from the row replaces whatever the fallback set, even
        // when the account came from the fallback.
        if (isFirmaAllowed)
        {
            kostenträgercode = FibuRow["Kostenträgercode"].ToString();
            kostenträgercode = GetStringByUst(kostenträgercode, ustSatz);
        }

        write("2|");                                                    // SAT-Art
        write("{0}|", gegenLfndNr); gegenLfndNr += 10000;               // SAT-LfndNr
        write("{0}|", storno.IsStorniert ? 2 : 1);                      // Satzart 1=normal 2=Storno
        write("{0}|", subString(pInData.NummernPräfix + belegnummer, 0, 20));    // RechNr
        write("{0}|", GetExterneBelegnummer(FibuRow));                  // Externe Belegnummer
        write("0|");                                                    // Kontoart 0=Sachkonto

        write("{0}|", subString(konto, 0, 9));                          // Kontonummer

        // The VAT key 2 is written only for a positive rate; 0 % leaves it empty.
        if (ustSatz > 0)                                                // Mehrwertsteuerschlüssel
        {
            write("2|");
        }
        else
        {
            write("|");
        }

        write("{0}|", ustSatz);                                         // Ust-Satz

        write("0|");                                                    // Summe Brutto = 0
        write("{0}|", kurztext);                                        // Summe Netto = Betrag
        string? sachbuchsatzbemerkung;
        if (!string.IsNullOrEmpty(pInData.Beschreibung))
        {
            sachbuchsatzbemerkung = GetBeschreibung(FibuRow);
        }
        else
        {
            sachbuchsatzbemerkung = FibuRow["auftragsart"].ToString().Replace("ß", "ss");
        }
        write("{0}|", subString(sachbuchsatzbemerkung, 0, 50));         // Belegbeschreibung

        // The cost centre may also hold one "/"-separated value per rate.
        string kostenstelleStr = GetStringByUst(kostenstelle, ustSatz);
        write("{0}|", subString(kostenstelleStr, 0, 20));               // Kostenstelle

        write("{0}|", subString(kostenträgercode, 0, 20));              // Kostenträger

        write("|");                                                     // userdims5
        write("|");                                                     // userdims6
        write("|");                                                     // userdims7
        write("{0}|", subString(pInData.GemeindeNr, 0, 4));             // userdims9
        write("|");                                                     // userdims1
        write(GetAbgabeart(FibuRow));                                   // userdims2
        write("|");                                                     // userdims3
        write("{0}|", pInData.Veranlagungsjahr);                        // userdims4
        write("|");                                                     // userdims5
        write("|");                                                     // userdims6
        write("|");                                                     // userdims7
        write("|");                                                     // userdims8
        write("{0}|", pInData.Zahlungsformcode);                        // userdims9
        write("|");                                                     // userdims10
        write("|");                                                     // Erlösart
        write("0|");                                                    // Erlösrechnung
        write("|");                                                     // userString1
        write("|");                                                     // userString2
        write("|");                                                     // userString3
        write("|");                                                     // userString4
        write("|");                                                     // userString5
        write("|");                                                     // userString6
        write("|");                                                     // userString7
        write("|");                                                     // userString8
        write("|");                                                     // userString9
        write("|");                                                     // userString10
        write("|");
        write("|");
        write("|");
        write("|");
        // With GeschäftsBuchungsgruppeNurMitUst, 0 % buckets leave the business posting group
        // empty.
        var geschäftsBuchungsgruppe =
            pInData.GeschäftsBuchungsgruppeNurMitUst && ustSatz == 0.0f
            ? ""
            : pInData.GeschäftsBuchungsgruppe;
        write("{0}|", subString(geschäftsBuchungsgruppe, 0, 10));       // userString22
        var ustSatzOhneText = pInData.UstSatzOhneAusgeben ? "OHNE" : "OHNE MWST";
        var ustSatz_ = GetUstText(ustSatz, ustSatzOhneText);
        write("{0}|", ustSatz_);                                  // userString32
    }

    /// <summary>
    /// 0 % gives the configured "OHNE" text. Other rates give the whole-number percent, e.g. 19.0
    /// gives "19 %" and 7.5 gives "7 %", plus the optional suffix.
    /// </summary>
    private string GetUstText(float ustSatz, string ustSatzOhneText)
    {
        if (ustSatz == 0f)
            return ustSatzOhneText;

        return GetUstTextFor(ustSatz);
    }

    private string GetUstTextFor(float ustSatz)
    {
        return $"{(int)ustSatz} %" + Umsatzsteuer2B();
    }

    /// <summary>
    /// Adds a space and at most the first 15 characters of the configured Umsatzsteuergesetz2B
    /// text; null adds nothing.
    /// </summary>
    private string Umsatzsteuer2B()
    {
        if (pInData.Umsatzsteuergesetz2B == null)
            return string.Empty;
        var maxLength = Math.Min(15, pInData.Umsatzsteuergesetz2B.Length);
        var us2B = pInData.Umsatzsteuergesetz2B.Substring(0, maxLength);
        return $" {us2B}";
    }

    /// <summary>
    /// 0 maps to the Herr code; every other value maps to the Frau code.
    /// </summary>
    private string? GetAnredeCode(int anrede)
    {
        switch (anrede)
        {
            default:
                return pInData.Anreden.Frau;
            case 0:
                return pInData.Anreden.Herr;
        }
    }

    /// <summary>
    /// Master-data record (type 3) for the invoice's address. Fields 30 to 41 are filled only when
    /// address output is on; otherwise they are written empty with the same count.
    /// </summary>
    private void schreibeStammdatensatz(DataRow fibuRow)
    {
        // Every CR or LF splits the company text and blank lines are dropped; a non-null Abteilung
        // becomes an extra line.
        List<string> firmaLines = new(fibuRow["Firma"].ToString().Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries));
        if (fibuRow["Abteilung"] is string)
        {
            firmaLines.Add((string)fibuRow["Abteilung"]);
        }

        string? name;
        string? name2;
        string? titel;
        string? kontakt;

        string? anredeCode = "";
        // Company rows use the first two company lines as names and the person as contact person;
        // KontaktAlsName2 replaces the second line with the contact.
        if (adressDataManager.IsFirmaRow(fibuRow))
        {
            name = firmaLines.Count > 0 ? firmaLines[0] : "";
            name2 = firmaLines.Count > 1 ? firmaLines[1] : "";
            titel = "";
            kontakt = string.Format(pInData.KontaktVornameZuerst ? "{1} {0}" : "{0}, {1}", fibuRow["Nachname"],
                fibuRow["Vorname"]);
            if (pInData.KontaktAlsName2)
                name2 = kontakt;
            anredeCode = pInData.Anreden.Firma;
        }
        else
        {
            if (pInData.Stammdaten.VorUndNachnameTrennen)
            {
                name = fibuRow["Nachname"].ToString();
                name2 = fibuRow["Vorname"].ToString();
            }
            else
            {
                name = string.Format("{0} {1}", fibuRow["Vorname"], fibuRow["Nachname"]);
                name2 = "";
            }
            titel = fibuRow["Titel"].ToString();
            kontakt = "";
            // Two salutation values that sum to 1, e.g. 0 and 1, are written as a married couple.
            if (!fibuRow.IsNull("PAnrede2") && !fibuRow.IsNull("PAnrede") && (int)fibuRow["PAnrede"] + (int)fibuRow["PAnrede2"] == 1)
            {
                anredeCode = pInData.Anreden.Eheleute;
            }
            else if (!fibuRow.IsNull("PAnrede"))
            {
                anredeCode = GetAnredeCode((int)fibuRow["PAnrede"]);
            }
        }

        string? strasse = fibuRow["strasse"].ToString().Replace("ß", "ss");

        name = name.Replace("ß", "ss");
        name2 = name2.Replace("ß", "ss");
        titel = titel.Replace("ß", "ss");
        kontakt = kontakt.Replace("ß", "ss");

        int? hausnummer = adressDataManager.GetHausnummer(fibuRow);
        string hausnummerZusatz = adressDataManager.GetHausnummerZusatz(fibuRow);

        // Moves house number and suffix into the street and clears the separate fields, so they
        // are not output twice.
        if (pInData.StrasseInklHausNummer)
        {
            strasse += " " + hausnummer + hausnummerZusatz;
            hausnummer = null;
            hausnummerZusatz = "";
        }

        // System 
        write("3|");                                                    // SATZART
        write("{0}|", stammLfndNr); stammLfndNr += 10000;               // SATZ-LFND-NR
        write("1|");                                                    // SATZ-STATUS

        // Nummer/Konto
        string? kundennummer = subString(pInData.NummernPräfix + fibuRow["AdressID"].ToString().PadLeft(6, '0'), 0, 20);

        // An external account number is produced only when field 5 is set to the external document
        // number.
        string? externeKontonummer = parameter.SFibuInfomaDoppikEinstellungenDef.Stammdaten.Feld5ExterneKontonummer == InfomaStammdatenFeld5.ExterneBelegRechnungsnummer
            ? GetExterneBelegnummer(fibuRow)
            : null;

        if (pInData.KontonummerExtern)
        {
            write("|");
            write("{0}|", externeKontonummer ?? kundennummer);
        }
        else
        {
            write("{0}|", kundennummer);
            write("{0}|", externeKontonummer ?? string.Empty);
        }

        // The name column takes 30 characters, so the rest goes to name2. Company rows always have
        // a contact text, so this only affects person rows.
        if (pInData.NameInName2Fortsetzen && name.Length > 30 && string.IsNullOrEmpty(kontakt))
        {
            name2 = name.Substring(30);
        }

        if (parameter.SFibuInfomaDoppikEinstellungenDef.AdressAusgabe)
        {
            // Adresse
            /// 30  KontoName 1.Namensteil
            write("{0}|", subString(name, 0, 30));
            /// 31	KontoName 2.Namensteil
            write("{0}|", subString(name2, 0, 30));
            /// 32	Adresse Straße / Postfach
            write("{0}|", subString(strasse, 0, 30));
            /// 33	Lagerort (= Adresse 2.Straße)
            write("|");
            /// 34	PLZ (Postleitzahl)
            write("{0}|", subString(fibuRow["plz"].ToString(), 0, 20));
            /// 35	Ort
            write("{0}|", subString(fibuRow["ort"].ToString().Replace("ß", "ss"), 0, 30));
            /// 36	Länderkennzeichen und Code
            write("{0}|", subString(fibuRow["land"].ToString(), 0, 10));
            /// 37	Telefonnummer 1
            write("{0}|", subString(fibuRow.IsNull("tel") ? "" : fibuRow["tel"].ToString(), 0, 30));
            /// 38	Telefonnummer 2
            write("{0}|", subString(fibuRow.IsNull("fax") ? "" : fibuRow["fax"].ToString(), 0, 30));
            /// 39	Email 1
            write("{0}|", subString(fibuRow.IsNull("mail") ? "" : fibuRow["mail"].ToString().Replace("ß", "ss"), 0, 80));
            /// 40	Email 2 (Homepage)
            write("{0}|", subString(fibuRow.IsNull("home") ? "" : fibuRow["home"].ToString().Replace("ß", "ss"), 0, 80));
            /// 41	Ansprechpartner
            write("{0}|", subString(kontakt, 0, 30));
        }
        else
        {
            // Adresse
            /// 30  KontoName 1.Namensteil
            write("|");
            /// 31	KontoName 2.Namensteil
            write("|");
            /// 32	Adresse Straße / Postfach
            write("|");
            /// 33	Lagerort (= Adresse 2.Straße)
            write("|");
            /// 34	PLZ (Postleitzahl)
            write("|");
            /// 35	Ort
            write("|");
            /// 36	Länderkennzeichen und Code
            write("|");
            /// 37	Telefonnummer 1
            write("|");
            /// 38	Telefonnummer 2
            write("|");
            /// 39	Email 1
            write("|");
            /// 40	Email 2 (Homepage)
            write("|");
            /// 41	Ansprechpartner
            write("|");
        }

        // 	Steuerdaten
        /// 42	Steuer-Kennzeichen
        write("|");
        /// 43	DB-Buchungsgruppe
        write("{0}|", subString(pInData.Stammdaten.DKBuchungsgruppe, 0, 10));
        /// 44	GB-Buchungsgruppe Geschäftsbereich
        write("{0}|", subString(pInData.Stammdaten.GeschäftsBuchungsgruppe, 0, 10));
        /// 45	Währungs-Code
        if (pInData.KeinenWährungsCodeAusgeben)
        {
            write("|");
        }
        else
        {
            write("EUR|");
        }

        /// Funktionsbereiche Kunde
        write("|");
        write("|");
        write("|");
        write("|");
        write("|");

        /// Zahlungsform
        write("{0}|", pInData.Zahlungsformcode);
        /// Zahlungsform 2
        if (parameter.SFibuInfomaDoppikEinstellungenDef.KundenNrAusgabe)
        {
            write("{0}|", fibuRow["Kundennummer"].ToString());
        }
        else
        {
            write("|");
        }

        if (string.IsNullOrWhiteSpace(parameter.SFibuInfomaDoppikEinstellungenDef.Mahnart))
        {
            write("|");
        }
        else
        {
            write("{0}|", parameter.SFibuInfomaDoppikEinstellungenDef.Mahnart);
        }
        write("|");
        write("|");
        /// Hausnummer
        write("{0}|", hausnummer == null ? "" : hausnummer.ToString());
        /// Hausnummerzusatz
        write("{0}|", subString(hausnummerZusatz, 0, 10));
        write("|");
        write("|");
        write("|");
        write("|");
        write("|");
        write("|");
        write("|");
        write("|");
        write("|");
        write("|");
        /// Anredecode
        write("{0}|", pInData.Stammdaten.AnredecodeAusgeben ? anredeCode : "");
        /// Titel
        if (pInData.Stammdaten.TitelAusgeben && parameter.SFibuInfomaDoppikEinstellungenDef.AdressAusgabe)
        {
            write("{0}|", subString(titel, 0, 30));
        }
        else
        {
            write("|");
        }
        /// Adressnummer
        if (pInData.Stammdaten.AdressNummerAusgeben)
        {
            write("{0}|", kundennummer);
        }
        else
        {
            write("|");
        }
        write("|");
        write("|");
        write("|");
        write("|");
        write("|");
        write("|");
        write("|");
        write("|");
        write("|");
        write("|");
        write("|");
        write("|");
        write("|");
        write("|");
        write("|");
        write("|");
        write("|");
        write("|");

        // Infodat
        /// ABGABEART
        write(GetAbgabeart(fibuRow));
        /// Fieldchecksum (Siehe Exportspalte)
        write("|");
        /// Category
        write("|");
        /// Compatibility
        write("|");
    }

    /// <summary>
    /// Writes the control list only when enabled, using the rows gathered by BuchePosten.
    /// </summary>
    public override void WriteReport()
    {
        if (pInData.KontrolllisteErzeugen)
        {
            Protokoll("INFOMA_DOPPIK", kontrolliste);
        }
    }

    /// <summary>
    /// Resolves account and cost unit from the settings. A "/"-separated Sachkonto takes the second
    /// part for öffentlich_rechtlich rows and the first otherwise. With KontonamenAuswerten both
    /// values come from the row's account name instead.
    /// </summary>
    private string GetSachkontoUndKostenträger(DataRow FibuRow, string kontoName, out string kostenträgercode)
    {
        var konto = pInData.Sachkonto;
        kostenträgercode = pInData.Kostenträgernummer;

        if (pInData.Sachkonto.Contains("/"))
        {
            var konten = pInData.Sachkonto.Split('/');
            bool ist_ö_rechtlich = true.Equals(FibuRow["öffentlich_rechtlich"]);
            if (konten.Length > 1)
            {
                konto = ist_ö_rechtlich ? konten[1] : konten[0];
            }
        }

        if (pInData.KontonamenAuswerten)
        {
            // Appending "//" guarantees at least three parts. "Erlöse/4711/KT1" gives account
            // "4711" and cost unit "KT1", and an empty name gives two empty values.
            var teile = (kontoName + "//").Split('/');
            konto = teile[1];
            kostenträgercode = teile[2];
        }

        return konto;
    }

    private string GetKostenstelle()
    {
        return pInData.Kostenstelle;
    }

    /// <summary>
    /// The extended control list prints one fixed-width line per row with VAT, gross, cost centre,
    /// cost unit and account, then totals and signature lines. Otherwise the base layout is used.
    /// </summary>
    protected override string GetTxtProtokoll(string schnittstellenBez, List<DataRow> liste)
    {
        string protokoll = string.Empty;
        if (pInData.ProtokollErweitert)
        {
            var kontrollVorzeichen = GetKontrollListeBuchungszeichenPräfix();
            decimal sumBrutto = default;
            decimal sumMwst = default;
            protokoll =
                string.Join(Environment.NewLine,
                    "Kontroll-Liste " + schnittstellenBez + " vom " + DateTime.Now.ToString() + Environment.NewLine,
                    "Rechnungsdatum Rechnungsnummer Buchungszeichen      Name                                           Mwst.        Brutto   Kostenstelle           Kostenträger           Sachkonto ",
                    "---------------------------------------------------------------------------------------------------------------------------------------------------------------------------------");

            foreach (DataRow row in liste)
            {
                string? name = GetNameFrom(row);

                decimal mwst = GetMwstFrom(row);
                decimal brutto = GetBruttoFrom(row);
                string? buchungszeichen = kontrollVorzeichen + row["Buchungszeichen"];
                sumMwst += mwst;
                sumBrutto += brutto;

                var rn = GetRechnungsNummer(row);
                var kontoName = row.IsNull("kontoname") ? "" : (string)row["kontoname"];
                var kostenträgercode = string.Empty;

                string? sachkonto = GetSachkontoUndKostenträger(row, kontoName, out kostenträgercode);

                // The column widths must match the header line above for the list to line up.
                string eintrag =
                    string.Format(Environment.NewLine + "{0}     {1,-16}{2,-20} {3,-40}{4,12}{5,14}   {6,-20}   {7,-20}   {8,-9}",
                    ((DateTime)row["Datum"]).ToShortDateString(),
                    rn,
                    buchungszeichen,
                    name,
                    mwst.ToString("f"),
                    brutto.ToString("f"),
                    subString(GetKostenstelle(), 0, 20),
                    subString(kostenträgercode, 0, 20),
                    subString(sachkonto, 0, 9)
                    );

                protokoll = string.Join(string.Empty, protokoll, eintrag);
            }

            protokoll = string.Join(Environment.NewLine, protokoll,
                "---------------------------------------------------------------------------------------------------------------------------------------------------------------------------------",
                string.Format("Summe:                                                                                      {0,12}{1,14}", sumMwst.ToString("f"), sumBrutto.ToString("f")),
                "\n\n\n",
                "________________________________\t\t\t______________________",
                @"sachlich und rechnerisch richtig" + "\t\t\t" + @"zur Annahme angeordnet");
        }
        else
        {
            protokoll = base.GetTxtProtokoll(schnittstellenBez, liste);
        }
        return protokoll;
    }

    protected override void CloseBuchFile(bool ok)
    {
        base.CloseBuchFile(ok);

        // The file number advances and is saved only after a final run that succeeded, so test
        // runs and failed runs reuse the same file name.
        if (endgültig & ok)
        {
            int nr = GetDateiNr();
            nr++;
            pInData.DateiNr = nr.ToString();
            parameter.SaveEinstellungen();
        }
    }

    /// <summary>
    /// An empty or non-numeric stored file number counts as 1.
    /// </summary>
    private int GetDateiNr()
    {
        if (!int.TryParse(pInData.DateiNr, out int DateiNrInt))
            DateiNrInt = 1;

        return DateiNrInt;
    }

    /// <summary>
    /// Returns the plain invoice number, also for cancellations, unlike the derived number from
    /// GetBelegnummer.
    /// </summary>
    protected override long GetRechnungsNummer(RechnungsStorno storno)
    {
        return storno.RechnungsNummer;
    }
}
