/*
 * Holds the settings and postings for one invoice-type document, filled either from a key=value
 * posting file or set by callers using database data. LeseBuchungsFile fills VariablenHash and
 * switches on file mode; from then on most property getters read their value from that table
 * lazily, the first time a field still holds its "not loaded" default. LeseBuchungen then turns
 * the tab-separated "buchung" entries into Buchung objects using rules from GBErlösart.
 * AddBuchungErlösKonto is the second way in: it resolves an account through GBErlöskonto. Both
 * paths end in AddBuchung, which merges matching postings. Leistungsdatum is worked out on demand
 * by one of three lazily built providers.
 */
#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Data.OleDb;
using System.Linq;
using System.Text;
using System.Threading;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Abrechnungsmodule.Base.Enums;
using VELVORA.GEObüro.Abrechnungsmodule.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Data.Models;
using VELVORA.GEObüro.DAL;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Contracts.Data.ERechnung;
using VELVORA.GEObüro.Contracts.DAL;
using VELVORA.GEObüro.Contracts.Buchungen;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.ML;
using s2industries.ZUGFeRD;
using Buchung = VELVORA.GEObüro.Data.RTF.Buchung;

#endregion

namespace VELVORA.GEObüro.Data.RTF
{
    /// <summary>
    /// Zusammenfassende Beschreibung für Rechnungsoptionen.
    /// </summary>
    public class RechnungsOptionen : IRechnungsOptionen
    {
        /// <summary>
        /// Konstruktor für das Erzeugen von RechnungsOptionen aus einer alten Buchungsdatei
        /// </summary>
        public RechnungsOptionen()
        {
            // File-based construction: AuftragsartErlöskonto starts at -1, so GetKontoId falls
            // back to -1 unless a caller sets it.
            AlteVersion = true;
            AuftragsartErlöskonto = -1;
            Init();
        }

        /// <summary>
        /// Konstruktor für das Erzeugen von RechnungsOptionen aus Datenbankinformationen
        /// </summary>
        /// <param name="rechnungsdatenID">
        /// ID des dazugehörigen Dokumentes
        /// </param>
        public RechnungsOptionen(int rechnungsdatenID)
        {
            // No UstSatz is read from the file here; it comes from the current calculation info
            // when that exists.
            RechnungsdatenID = rechnungsdatenID;
            AlteVersion = false;
            AuftragsartErlöskonto = -1;

            // When BerechnungsInfo is null, ustSatz keeps its double.MinValue marker and
            // UstSatzVerringert stays 0.
            if (AbrechnungsartBerechnung.BerechnungsInfo != null)
            {
                // GetSteuersatz returns a percentage, so dividing by 100 stores a fraction, e.g.
                // 19 becomes 0.19; LeseBuchungen multiplies back by 100.
                UstSatz = AbrechnungsartBerechnung.GetSteuersatz(Umsatzsteuer.Normal,
                    AbrechnungsartBerechnung.BerechnungsInfo.UstAbrechnung_) / 100d;

                UstSatzVerringert = AbrechnungsartBerechnung.GetSteuersatz(Umsatzsteuer.Verringert,
                    AbrechnungsartBerechnung.BerechnungsInfo.UstAbrechnung_) / 100d;
            }

            Init();
        }

        /// <summary>
        /// Copies values out of eRechnungFields into the flat XRechnung properties. Later changes
        /// to those properties are not written back into the stored ERechnungFields object.
        /// </summary>
        public void SetERechnungFields(ERechnungFields eRechnungFields)
        {
            ERechnungFields = eRechnungFields;

            // GetBt reads a field by its numeric key and converts it to the given type; the
            // nullable date types allow a missing period.
            XRechnungAbrechnungszeitraumVon = eRechnungFields.GetBt<DateTime?>(73);
            XRechnungAbrechnungszeitraumBis = eRechnungFields.GetBt<DateTime?>(74);
            XRechnungProjektnummer = eRechnungFields.BT11_Projektnummer;
            XRechnungProjektname = eRechnungFields.BT11_Projektname;

            XRechnungGeschäftsnummer = eRechnungFields.GetBt<string>(18);
            XRechnungBemerkung = eRechnungFields.GetBt<string>(22);
            XRechnungVerwendungszweck = eRechnungFields.GetBt<string>(83);
            XRechnungVergabenummer = eRechnungFields.GetBt<string>(17);
            XRechnungBestellnummer = eRechnungFields.GetBt<string>(13);
            XRechnungBemerkungsart = eRechnungFields.GetBt<XRechnungBemerkungsart>(21);
            XRechnungVertragsnummer = eRechnungFields.GetBt<string>(12);
            XRechnungAuftragsnummer = eRechnungFields.GetBt<string>(14);
            // The output format comes from a named member of the fields object, not from GetBt.
            ERechnungFormat = eRechnungFields.BuyerXRechnungAusgabeFormat;
            ERechnungZahlungsbedingung = eRechnungFields.GetBt<string>(20);
            XRechnungLieferinfoName = eRechnungFields.GetBt<string>(70);
            XRechnungLieferinfoKennungOrt = eRechnungFields.BT71_LieferinfoKennungOrt;
            XRechnungLieferinfoKennungOrtID = eRechnungFields.BT71_LieferinfoKennungOrtID;
            XRechnungLieferinfoStraßeHausnummer = eRechnungFields.GetBt<string>(75);
            XRechnungLieferinfoPlz = eRechnungFields.GetBt<string>(78);
            XRechnungLieferinfoOrt = eRechnungFields.GetBt<string>(77);
            XRechnungLieferinfoLand = eRechnungFields.GetBt<CountryCodes?>(80);
            XRechnungLieferinfoAdressZusatz1 = eRechnungFields.GetBt<string>(76);
            XRechnungLieferinfoAdressZusatz2 = eRechnungFields.GetBt<string>(165);
        }

        /// <summary>
        /// Both constructors call this, so leistungsdatumDict exists before Leistungsdatum can be
        /// read.
        /// </summary>
        private void Init()
        {
            // The lambda captures this object, so the Rechnung provider sees the RechnungsDatum
            // current at lookup time, not its value during construction.
            leistungsdatumDict = CreateLeistungsdatumDict(() => RechnungsDatum);
        }

        /// <summary>
        /// Builds one lazy provider per LeistungsdatumSource; a provider is created only when
        /// GetLeistungsdatumFromProvider first asks for its key. The dictionary holds exactly three
        /// keys: Rechnung, Vorgang and AuftragsdatenField.
        /// </summary>
        public static Dictionary<LeistungsdatumSource, Lazy<ILeistungsdatumProvider>> CreateLeistungsdatumDict(Func<DateTime> rechnungsdatum)
        {
            // The Rechnung provider needs no database access, only the date delegate.
            var dict = new Dictionary<LeistungsdatumSource, Lazy<ILeistungsdatumProvider>>
            {
                { LeistungsdatumSource.Rechnung, new Lazy<ILeistungsdatumProvider>(() => new LeistungsdatumFromRechnung(rechnungsdatum)) }
            };

            // The parameter object and repository are created now and shared by both
            // database-backed providers. The auftrag name provider is a single Lazy shared by
            // both.
            var parameter = new BuchungsExportParameter();
            var repository = new LeistungsdatumRepository(GBDB.Instance);
            var auftrag = new Lazy<INameProvider>(() => new AuftragRepository(GBDB.Instance));
            var vorgangsart = new Lazy<INameProvider>(() => new VorgangsartRepository(GBDB.Instance));

            // Only the Vorgang provider also gets the process type name provider.
            dict.Add(LeistungsdatumSource.Vorgang,
                new Lazy<ILeistungsdatumProvider>(() => new LeistungsdatumFromVorgang(repository, parameter, auftrag, vorgangsart)));
            dict.Add(LeistungsdatumSource.AuftragsdatenField,
                new Lazy<ILeistungsdatumProvider>(() => new LeistungsdatumFromAuftragsdatenField(repository, parameter, auftrag)));

            return dict;
        }

        #region Member

        /// <summary>
        /// Set by LeseBuchungsFile; while false, every lazy getter below just returns its backing
        /// field.
        /// </summary>
        private bool dateiOptionen;
        /// <summary>
        /// int.MinValue, -1, null and double.MinValue in these fields mark "not loaded yet" for the
        /// getters that read VariablenHash.
        /// </summary>
        private int adressID = int.MinValue;
        private int ansatz = int.MinValue;
        private int auftragsID = -1;
        private int abschnittVon = -1;
        private int abschnittBis = -1;
        /// <summary>
        /// Holds a fraction such as 0.19, not a percentage.
        /// </summary>
        private double ustSatz = double.MinValue;

        private bool voransicht;
        private bool örf;
        private bool ustAlt;
        private bool istVzaNetto;

        private string rechnungsartName;
        private string koLand;
        private string koDatum;
        private string zählerAnteil;
        private string nennerAnteil;
        private string rechnungsnummer;
        private string formular;
        private string vza;
        /// <summary>
        /// MinValue makes the RechnungsDatum getter parse "rechdat" on first access in file mode.
        /// </summary>
        private DateTime rechnungsDatum = DateTime.MinValue;
        /// <summary>
        /// Default lower bound of the billing period when the file gives none or an unparsable
        /// value.
        /// </summary>
        private DateTime abrechnenVon = new DateTime(1900, 1, 1);
        /// <summary>
        /// Evaluated when the object is created; AbrechnenDatumBis treats this exact value as "not
        /// loaded".
        /// </summary>
        private DateTime abrechnenBis = DateTime.Today;
        /// <summary>
        /// Filled by Init in both constructors.
        /// </summary>
        private Dictionary<LeistungsdatumSource, Lazy<ILeistungsdatumProvider>> leistungsdatumDict;
        #endregion

        #region Properties


        /// <summary>
        /// Only the constructors set this: true for the parameterless one, false for the one taking
        /// an ID.
        /// </summary>
        public bool AlteVersion { get; } = true;
        public BaseAufteilung Aufteilung { get; set; }
        /// <summary>
        /// Keys are lower-case names taken left of '=' in the posting file; values are raw text,
        /// with repeated keys joined by tabs.
        /// </summary>
        public Hashtable VariablenHash { get; } = new Hashtable();
        /// <summary>
        /// Holds Buchung objects; AddBuchung merges entries with the same type, account, rate and
        /// tax flag instead of adding duplicates.
        /// </summary>
        public ArrayList Buchungen { get; } = new ArrayList();
        public int[] AbzurechnendeNebenkostenIDs { get; set; }

        public int[] AbzurechnendeTagezeilenIDs { get; set; }
        /// <summary>
        /// Stays -1 for objects built by the parameterless constructor.
        /// </summary>
        public int RechnungsdatenID { get; } = -1;
        public bool ÜberZwischenempfänger { get; set; }

        /// <summary>
        /// In file mode, read once from "adresse" with int.Parse; a missing key makes ToString fail
        /// with a NullReferenceException.
        /// </summary>
        public int AdressID
        {
            get
            {
                if (dateiOptionen && adressID == int.MinValue)
                {
                    adressID = int.Parse(VariablenHash["adresse"].ToString());
                }

                return adressID;
            }
            set { adressID = value; }
        }

        /// <summary>
        /// Convert.ToInt32 turns a missing "abschnitt" into 0, and 0 is then cached because it is
        /// no longer -1.
        /// </summary>
        public int AbschnittVon
        {
            get
            {
                if(dateiOptionen && abschnittVon == -1)
                {
                    // The stored value is a string, so Convert.ToInt32 parses it with the current
                    // culture.
                    abschnittVon = Convert.ToInt32(VariablenHash["abschnitt"]);
                }

                return abschnittVon;
            }
            set { abschnittVon = value; }
        }

        public int AbschnittBis
        {
            get
            {
                if(dateiOptionen && abschnittBis == -1)
                {
                    abschnittBis = Convert.ToInt32(VariablenHash["abschnittbis"]);
                }

                return abschnittBis;
            }
            set { abschnittBis = value; }
        }

        public int AuftragsartErlöskonto { get; set; }

        /// <summary>
        /// Unlike AbschnittVon, this calls ToString first, so a missing "auftrag" key throws
        /// instead of giving 0.
        /// </summary>
        public int AuftragID
        {
            get
            {
                if (dateiOptionen && auftragsID == -1)
                {
                    auftragsID = Convert.ToInt32(VariablenHash["auftrag"].ToString());
                }

                return auftragsID;
            }
            set { auftragsID = value; }
        }

        /// <summary>
        /// Read-only; in file mode it re-parses "abrechvon" on every access, keeping the last good
        /// value (or 1900-01-01) if parsing fails.
        /// </summary>
        public DateTime AbrechnenDatumVon
        {
            get
            {
                DateTime test;
                // TryParse with the current culture, so a date written for another culture may not
                // parse and the default stays.
                if (dateiOptionen && VariablenHash.Contains("abrechvon") && DateTime.TryParse(VariablenHash["abrechvon"].ToString(), Thread.CurrentThread.CurrentCulture, DateTimeStyles.None, out test))
                {
                    abrechnenVon = test;
                }

                return abrechnenVon;
            }
        }

        /// <summary>
        /// Loads "abrechbis" only while the field still equals the date of today captured at
        /// creation; a value set through the setter therefore stops further reads from the file.
        /// </summary>
        public DateTime AbrechnenDatumBis
        {
            get
            {
                // If the file date is today, the check still matches and the key is simply re-read
                // on each access.
                if(dateiOptionen &&  abrechnenBis == DateTime.Today && VariablenHash.Contains("abrechbis"))
                {
                    abrechnenBis = Convert.ToDateTime(VariablenHash["abrechbis"], Thread.CurrentThread.CurrentCulture);
                }

                return abrechnenBis;
            }
            set { abrechnenBis = value; }
        }

        /// <summary>
        /// In file mode this re-reads "ist_vza_netto" on every access, so a value given to the
        /// setter is replaced on the next get; a missing key throws.
        /// </summary>
        public bool IstVzaNetto
        {
            get
            {
                if (dateiOptionen)
                {
                    // Compared after ToUpper, so both "j" and "J" count as true; anything else is
                    // false.
                    istVzaNetto = VariablenHash["ist_vza_netto"].ToString().ToUpper() == @"J";
                }

                return istVzaNetto;
            }
            set { istVzaNetto = value; }
        }

        public string Vza
        {
            get
            {
                if (dateiOptionen && vza == null)
                {
                    vza = (string) VariablenHash["vza"];
                }

                return vza;
            }
            set { vza = value; }
        }

        /// <summary>
        /// The file path goes through the RechnungsDatumString setter, so "rechdat" is parsed with
        /// the current culture; a missing key makes DateTime.Parse throw.
        /// </summary>
        public DateTime RechnungsDatum
        {
            get
            {
                if (dateiOptionen && rechnungsDatum == DateTime.MinValue)
                {
                    // Assigning the string property stores the parsed value in rechnungsDatum,
                    // which ends the MinValue check.
                    RechnungsDatumString = (string) VariablenHash["rechdat"];
                }

                return rechnungsDatum;
            }
            set { rechnungsDatum = value; }
        }

        /// <summary>
        /// A round trip through this property keeps only the date part in the short date format of
        /// the current culture.
        /// </summary>
        public string RechnungsDatumString
        {
            get { return RechnungsDatum.ToShortDateString(); }
            // Throws FormatException for text the current culture cannot read as a date.
            set { rechnungsDatum = DateTime.Parse(value, Thread.CurrentThread.CurrentCulture); }
        }

        /// <summary>
        /// Computed on every access; no value is cached here beyond the provider objects.
        /// </summary>
        public DateTime? Leistungsdatum
        {
            get
            {
                return GetLeistungsdatumFromProvider(leistungsdatumDict, Rechnungsart, AuftragID);
            }
        }

        /// <summary>
        /// Only final, partial and side invoices have a service date; for these the source chosen
        /// in the global settings picks the provider. The result is cut to its date part, e.g.
        /// 2023-05-04 14:30 becomes 2023-05-04 00:00.
        /// </summary>
        public static DateTime? GetLeistungsdatumFromProvider(Dictionary<LeistungsdatumSource, Lazy<ILeistungsdatumProvider>> leistungsdatumDict, RechnungsArten rechnungsart, int auftragID)
        {
            switch (rechnungsart)
            {
                case RechnungsArten.Schlußrechnung:
                case RechnungsArten.Abschlagsrechnung:
                case RechnungsArten.Nebenrechnung:
                    // Accessing Value builds the provider on first use; a settings value outside
                    // the three dictionary keys makes the lookup throw KeyNotFoundException.
                    return leistungsdatumDict[GEObüroMain.GBEinstellungen.Leistungsdatum].Value.GetDateFrom(auftragID).Date;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Empty string when Leistungsdatum is null, e.g. for an offer or delivery note.
        /// </summary>
        public string LeistungsdatumString
        {
            get
            {
                return Leistungsdatum?.ToShortDateString() ?? string.Empty;
            }
        }

        /// <summary>
        /// Unlike LeistungsdatumString, these return null, not an empty string, when no date is
        /// set.
        /// </summary>
        public string XRechnungAbrechnungszeitraumVonString
        {
            get 
            {
                return XRechnungAbrechnungszeitraumVon?.ToShortDateString();
            }
        }

        public string XRechnungAbrechnungszeitraumBisString
        {
            get
            {
                return XRechnungAbrechnungszeitraumBis?.ToShortDateString();
            }
        }

        public decimal VuInfoBetrag { get; set; }

        /// <summary>
        /// Both share parts are kept as the raw text from "anteil_zaehler" and "anteil_nenner"; no
        /// conversion to numbers happens here.
        /// </summary>
        public string ZählerAnteil
        {
            get
            {
                if (dateiOptionen && zählerAnteil == null)
                {
                    zählerAnteil = (string) VariablenHash["anteil_zaehler"];
                }

                return zählerAnteil;
            }
            set { zählerAnteil = value; }
        }

        public string NennerAnteil
        {
            get
            {
                if (dateiOptionen && nennerAnteil == null)
                {
                    nennerAnteil = (string) VariablenHash["anteil_nenner"];
                }

                return nennerAnteil;
            }
            set { nennerAnteil = value; }
        }

        public string KoDatumGesetz { get; set; }
        public string KoGVBLDatum { get; set; }

        

        /// <summary>
        /// In file mode the "ko" entry holds country and date together: for "AB 2010", KoLand gives
        /// "AB" and KoDatum gives "2010".
        /// </summary>
        public string KoDatum
        {
            get
            {
                if (dateiOptionen && koDatum == null)
                {
                    // Substring(3) skips the first three characters and throws if "ko" is shorter
                    // than three.
                    koDatum = ((string) VariablenHash["ko"]).Substring(3);
                }

                return koDatum;
            }
            set { koDatum = value; }
        }

        /// <summary>
        /// LeseBuchungen uses this value both as the query parameter for GBErlösart and for the
        /// "HO" check.
        /// </summary>
        public string KoLand
        {
            get
            {
                if (dateiOptionen && koLand == null)
                {
                    // Takes the first two characters; a missing "ko" key throws.
                    koLand = ((string) VariablenHash["ko"]).Substring(0, 2);
                }

                return koLand;
            }
            set { koLand = value; }
        }

        public string RechnungsartName
        {
            get
            {
                if (dateiOptionen && rechnungsartName == null)
                {
                    rechnungsartName = (string) VariablenHash["art"];
                }

                return rechnungsartName;
            }
            set { rechnungsartName = value; }
        }

        /// <summary>
        /// The file stores the rate scaled by 10000: "1900" gives 0.0001 * 1900 = 0.19.
        /// </summary>
        public double UstSatz
        {
            get
            {
                if (dateiOptionen && ustSatz == double.MinValue)
                {
                    var temp = VariablenHash["ustsatz"].ToString();
                    ustSatz = 0.0001 * Convert.ToDouble(temp);
                }

                return ustSatz;
            }
            set { ustSatz = value; }
        }

        public double UstSatzVerringert { get; set; }

        public string Angebotsnummer { get; set; }

        /// <summary>
        /// Unlike most getters, this checks the key first, so a missing "rechnr" leaves the value
        /// null instead of throwing.
        /// </summary>
        public string Rechnungsnummer
        {
            get
            {
                if (dateiOptionen && rechnungsnummer == null && VariablenHash.Contains("rechnr"))
                {
                    rechnungsnummer = (string) VariablenHash["rechnr"];
                }

                return rechnungsnummer;
            }
            set { rechnungsnummer = value; }
        }

        public RechnungsArten Rechnungsart { get; set; }

        /// <summary>
        /// Re-read on each access whenever the key exists; only an exact upper-case "J" counts as
        /// true.
        /// </summary>
        public bool Voransicht
        {
            get
            {
                if (dateiOptionen && VariablenHash.Contains("voransicht"))
                {
                    // The cast needs a string value, which LeseBuchungsFile always stores.
                    voransicht = (string) VariablenHash["voransicht"] == @"J";
                }

                return voransicht;
            }
            set { voransicht = value; }
        }

        public bool ÖRF
        {
            get
            {
                if (dateiOptionen && VariablenHash.Contains("örf"))
                {
                    örf = (string) VariablenHash["örf"] == @"J";
                }

                return örf;
            }
            set { örf = value; }
        }

        public string Formular
        {
            get
            {
                if (dateiOptionen && formular == null)
                {
                    formular = VariablenHash["formular"].ToString();
                }

                return formular;
            }
            set { formular = value; }
        }

        /// <summary>
        /// Re-read on each access in file mode, compared lower-case, so "J" and "j" are true; a
        /// missing "ust_alt" throws.
        /// </summary>
        public bool UstAlt
        {
            get
            {
                if(dateiOptionen)
                {
                    ustAlt = ((string) VariablenHash["ust_alt"]).ToLower() == @"j";
                }

                return ustAlt;
            }
            set { ustAlt = value; }
        }

        /// <summary>
        /// Convert.ToInt32 makes a missing "ansatz" 0, which is then cached.
        /// </summary>
        public int Ansatz
        {
            get
            {
                if (dateiOptionen && ansatz == int.MinValue)
                {
                    ansatz = Convert.ToInt32(VariablenHash["ansatz"]);
                }

                return ansatz;
            }
            set { ansatz = value; }
        }

        public string Ansatzname { get; set; }

        public string Buchzeichen { get; set; }

        public string XRechnungVergabenummer { get; set; }
        public string XRechnungBestellnummer { get; set; }
        public string XRechnungGeschäftsnummer { get; set; }
        public string XRechnungBemerkung { get; set; }
        public string XRechnungVerwendungszweck { get; set; }
        public XRechnungBemerkungsart XRechnungBemerkungsart { get; set; }
        public string XRechnungLieferinfoName { get; set; }
        public GlobalIDSchemeIdentifiers? XRechnungLieferinfoKennungOrt { get; set; }
        public string XRechnungLieferinfoKennungOrtID { get; set; }
        public string XRechnungLieferinfoStraßeHausnummer { get; set; }
        public string XRechnungLieferinfoPlz { get; set; }
        public string XRechnungLieferinfoOrt { get; set; }
        public CountryCodes? XRechnungLieferinfoLand { get; set; }
        public string XRechnungLieferinfoAdressZusatz1 { get; set; }
        public string XRechnungLieferinfoAdressZusatz2 { get; set; }
        public AusgabeFormat? ERechnungFormat { get; set; }

        /// <summary>
        /// Returns the text the enum's type converter gives for the format, or an empty string when
        /// no format is set.
        /// </summary>
        public string GetERechnungFormatString()
        {
            if (!ERechnungFormat.HasValue)
            {
                return string.Empty;
            }

            // For a plain enum the default converter returns the member name; a converter attached
            // to AusgabeFormat would be used instead.
            var typeConverter = TypeDescriptor.GetConverter(typeof(AusgabeFormat));
            var result = typeConverter.ConvertToString(ERechnungFormat);

            return result;
        }

        public string ERechnungZahlungsbedingung { get; set; }

        public string XRechnungVertragsnummer { get; set; }
        public string XRechnungAuftragsnummer { get; set; }
        public string XRechnungProjektnummer { get; set; }
        public string XRechnungProjektname { get; set; }
        public DateTime? XRechnungAbrechnungszeitraumVon { get; set; }
        public DateTime? XRechnungAbrechnungszeitraumBis { get; set; }

        /// <summary>
        /// Only SetERechnungFields assigns this; it stays null until then.
        /// </summary>
        public ERechnungFields ERechnungFields { get; private set; }
        #endregion

        /// <summary>
        /// Reads the posting file into VariablenHash and sets Rechnungsart from the "art" entry.
        /// Calling it again clears all earlier entries and postings first.
        /// </summary>
        public void LeseBuchungsFile()
        {
            // Clearing Buchungen here means postings from an earlier read or from AddBuchung calls
            // are lost.
            VariablenHash.Clear();
            Buchungen.Clear();
            // Set before reading, so every lazy getter from now on takes its value from the table.
            // Fields already loaded keep their value, because most getters only read while the
            // marker is still in place.
            dateiOptionen = true;
            // Encoding.Default is the system ANSI code page on .NET Framework but UTF-8 on .NET
            // Core, which changes how umlauts in the file are read.
            using (var sr = new StreamReader(GEObüroMain.getNameStatNr("Buchung"), Encoding.Default))
            {
                string line;
                while ((line = sr.ReadLine()) != null)
                {
                    // nach dem Gleichhheitszeichen suchen
                    var pos = line.IndexOf("=");
                    // Lines without '=' or starting with '=' (pos 0, empty key) are skipped.
                    if (pos > 0)
                    {
                        //schneidet links aus bis und mit Gleichheitszeichen , Kleinschreibung und entfernt Leerzeichen
                        var left = line.Substring(0, pos).ToLower().Trim();

                        //schneidet rechts aus ab Gleichheitszeichen
                        var right = line.Substring(pos + 1);

                        // Repeated keys are joined with a tab: "buchung=5,100.00" followed by
                        // "buchung=7,20.00" gives "5,100.00\t7,20.00", which LeseBuchungen splits
                        // again.
                        if (VariablenHash.Contains(left))
                        {
                            VariablenHash[left] = $"{VariablenHash[left]}\t{right}";
                        }
                        else
                        {
                            VariablenHash.Add(left, right);
                        }
                    }
                }
            }

            // Art
            var art = (string) VariablenHash["art"];
            // "art" is compared with texts from ml.ml_string; only "Ansatz" is matched as a fixed
            // literal.
            if (art == ml.ml_string(4559, @"Angebot"))
            {
                Rechnungsart = RechnungsArten.Angebot;
            }
            else if (art == ml.ml_string(5486, @"Auftragsbestätigung"))
            {
                Rechnungsart = RechnungsArten.AB;
            }
            else if (art == ml.ml_string(5487, @"Lieferschein"))
            {
                Rechnungsart = RechnungsArten.Lieferschein;
            }
            else if (art == ml.ml_string(5497, @"Schlußrechnung"))
            {
                Rechnungsart = RechnungsArten.Schlußrechnung;
            }
            else if (art == ml.ml_string(4562, @"Nebenrechnung"))
            {
                Rechnungsart = RechnungsArten.Nebenrechnung;
            }
            else if (art == ml.ml_string(5488, @"Abschlagsrechnung"))
            {
                Rechnungsart = RechnungsArten.Abschlagsrechnung;
            }
            else if (art == ml.ml_string(1018, @"Dokument"))
            {
                Rechnungsart = RechnungsArten.Dokument;
            }
            else if (art == @"Ansatz")
            {
                Rechnungsart = RechnungsArten.Ansatz;
            }
            else
            {
                // A missing "art" key gives null, which matches no branch and ends up here too.
                throw new ApplicationException(string.Format(ml.ml_string(2697, @"ungültige Rechnungsart: {0}"),
                    (string) VariablenHash["art"]));
            }
        }

        /// <summary>
        /// Adds defaults for keys that later readers expect, so lookups on them do not return null.
        /// </summary>
        public void CheckRechnungsVariablen()
        {
            // fehlende Hashtableeinträge
            if (!VariablenHash.Contains("buchung"))
            {
                // The default reads as one posting to group -1 with amount 0; LeseBuchungen still
                // needs a GBErlösart rule for -1, or a "HO" country, not to throw.
                VariablenHash.Add("buchung", "-1,0");
            }

            // These keys get an empty string rather than a posting default.
            var variablen = new[] {"auszuege_brutto", "auszuege_netto", "auszuege_ust", "uebernahmegeb", "uebernahmeinfo"};

            foreach (var v in variablen)
            {
                if (!VariablenHash.Contains(v))
                {
                    VariablenHash.Add(v, string.Empty);
                }
            }
        }

        /// <summary>
        /// Needs a "buchung" entry; without one the cast gives null and Split throws, which is why
        /// CheckRechnungsVariablen adds a default.
        /// </summary>
        public void LeseBuchungen(int auftragsartID)
        {
            // ID,Betrag oder ID,Betrag\tID\Betrag oder ID1,Betrag1\tID2,Betrag2
            var buch = ((string) VariablenHash["buchung"]).Split('\t');

            LeseBuchungen(buch, auftragsartID);
        }
        /// <summary>
        /// Each element is "group,amount". The group is looked up in GBErlösart to get the account
        /// and posting type, and the result goes through AddBuchung, so repeats of one group are
        /// summed.
        /// </summary>
        public void LeseBuchungen(string[] buch, int auftragsartID)
        {
            //Hole Buchungsbestimmungen aus Datenbank
            var erlösartTable = new DataTable();
            // Rules come from the GLOBAL chapter plus the chapter of KoLand. Columns are read by
            // position: 0 group, 1 account, 2 posting type.
            var selectCommand = @"Select geokonto, #Konto, Buchungstyp from GBErlösart where Kapitel='GLOBAL' or Kapitel=?";
            using (var adapter = GBDB.Instance.CreateDataAdapter(selectCommand))
            {
                adapter.SelectCommand.Parameters.Add(GBDB.Instance.CreateParameter(this.KoLand));
                adapter.Fill(erlösartTable);
            }

            
            // Group -2 names the tax account used for revenue on partial invoices; it is used only
            // if exactly one such row exists and its account is not null.
            object ustKonto = null;
            // DataTable.Select runs on the loaded rows only; no further database call is made.
            var testRows = erlösartTable.Select("geokonto=-2");
            if(testRows.Length == 1 && !testRows[0].IsNull(1))
            {
                ustKonto = testRows[0][1];
            }

            object altsatzKonto = null;
            // Group -9 gives the account used for taxable revenue when the rate is 0.
            testRows = erlösartTable.Select("geokonto=-9");
            if (testRows.Length == 1 && !testRows[0].IsNull(1))
            {
                altsatzKonto = testRows[0][1];
            }

            // Each element is handled alone, so an error in any element throws and stops the loop;
            // postings already added stay in Buchungen.
            foreach (var str in buch)
            {
                // es wurden mehrere Buchungen gemacht
                var b = str.Split(',');

                // An element without a comma makes b[1] throw IndexOutOfRangeException.
                var erlöskonto = Convert.ToInt32(b[0]);
                // The amount uses a dot as decimal sign and may carry "EUR": "100.50EUR" becomes
                // 100.50m.
                var betrag = decimal.Parse(b[1].Replace(@"EUR", string.Empty), CultureInfo.InvariantCulture);

                // default Abrechnungs-Buchungsart :
                // Handelsware=1 
                // Ausland=0  
                object konto = null;

                // Only the "HO" country gets a default type; elsewhere an unmatched group stays
                // Unbekannt and throws below.
                var buchungsart = BuchungsArt_V2.Unbekannt;
                // KoLand must not be null here; in file mode it comes from "ko".
                if (KoLand.ToUpper() == @"HO")
                {
                    buchungsart = BuchungsArt_V2.Erloese;
                }

                // Turns the fraction back into a percentage, e.g. 0.19 into 19; the branches below
                // can set it to 0.
                var ustsatz = UstSatz * 100; 
                var ustPfichtig = false;

                //Suche aus Buchungsbestimmungen heraus das Erlöskonto und die Buchungsart
                foreach(DataRow datarow in erlösartTable.Rows)
                {
                    // Equals on the boxed value matches only when the column holds an int with the
                    // same value. The first matching row in table order wins because of the break
                    // below.
                    if(datarow[0].Equals(erlöskonto))
                    {
                        if(!datarow.IsNull(1))
                        {
                            konto = datarow[1];
                        }
                        // The posting type decides the type, whether the posting is taxable, and
                        // whether the rate is forced to 0.
                        switch ((string)datarow[2])
                        {
                            case "ERL":// Erloese
                                buchungsart = BuchungsArt_V2.Erloese;
                                // With a rate of 0, taxable revenue goes to the group -9 account
                                // when one is defined.
                                if(ustsatz == 0 && altsatzKonto != null)
                                {
                                    konto = altsatzKonto;
                                }
                                ustPfichtig = true;
                                break;
                            // The "F" variants and VNAN and MAHN force a zero rate; UST, NUST and
                            // VUST keep the rate and leave the tax flag false.
                            case "ERLF":// Erloese ohne UST
                                buchungsart = BuchungsArt_V2.Erloese;
                                ustsatz = 0;
                                break;
                            case "AUSP":// Ausland  ohne UST
                                buchungsart = BuchungsArt_V2.AuslandOhneUst;
                                ustPfichtig = true;
                                break;
                            case "AUSF":// Ausland  ohne UST
                                buchungsart = BuchungsArt_V2.AuslandOhneUst;
                                ustsatz = 0;
                                break;
                            case "VNAN":
                                buchungsart = BuchungsArt_V2.VnAn;
                                ustsatz = 0;
                                break;
                            case "UST":
                                buchungsart = BuchungsArt_V2.UST;
                                break;
                            case "NUST":
                                buchungsart = BuchungsArt_V2.Altsatz;
                                break;
                            case "VUST":
                                buchungsart = BuchungsArt_V2.VerringertUst;
                                break;
                            case "VAN":// Voranzahlung mit UST
                                buchungsart = BuchungsArt_V2.Abschlag;
                                ustPfichtig = true;
                                break;
                            case "MAHN":// Mahngebühren
                                buchungsart = BuchungsArt_V2.Mahngebühren;
                                ustsatz = 0;
                                break;
                            default:
                                throw new ApplicationException(
                                    string.Format(ml.ml_string(2698, @"ungültige Buchungsart in GBErlösart: {0}"), datarow[2].ToString()));
                        }

                        // Stops at the first matching rule, so a later row for the same group is
                        // ignored.
                        break;
                    }
                }

                // Reached when no rule matched and the country is not "HO".
                if (buchungsart == BuchungsArt_V2.Unbekannt)
                {
                    throw new ApplicationException(
                        string.Format(ml.ml_string(2699, @"Erlösgruppe {0} ist nicht definiert !"), erlöskonto));
                }

                // For partial invoices, revenue is posted to the group -2 tax account, replacing
                // whatever account the rule gave.
                if (Rechnungsart == RechnungsArten.Abschlagsrechnung && buchungsart == BuchungsArt_V2.Erloese && ustKonto != null)
                {
                    konto = ustKonto;
                    erlöskonto = -2;
                }


                // -1 is the "no account" value used across this class, e.g. in GetKontoId and for
                // previews.
                if (konto == null)
                {
                    konto = -1;
                }

                // The cast needs an int in the boxed value; an account column of another numeric
                // type makes it throw InvalidCastException.
                AddBuchung(betrag, ustsatz, (int)konto, buchungsart, ustPfichtig);
            }
        }

        /// <summary>
        /// Merges with an existing posting when type, account, rate and tax flag all match exactly;
        /// otherwise appends a new one. Example: adding 100 and then 50 with the same four values
        /// leaves one posting of 150.
        /// </summary>
        public void AddBuchung(decimal betrag, double ustsatz, int konto, BuchungsArt_V2 buchungsart, bool ustPflichtig)
        {
            var added = false;
            // falls ein ähnlicher Buchungssatz vorhanden ist, werden die Beträge addiert
            foreach (Buchung buch in Buchungen)
            {
                // The rate is compared as a double with ==, so 19 and 19.0000001 make separate
                // postings.
                if (buch.Buchungsart == buchungsart && buch.KontoID == konto && buch.UstSatz == ustsatz && buch.ustPfllichtig == ustPflichtig)
                {
                    buch.Betrag += betrag;
                    added = true;
                    break;
                }
            }

            // The first match takes the amount, so at most one posting grows per call.
            if (!added)
            {
                var nb = new Buchung(betrag, ustsatz, konto, buchungsart, ustPflichtig);
                Buchungen.Add(nb);
            }
        }

        /// <summary>
        /// Loads all of GBErlöskonto on the first call and keeps it for the life of this object;
        /// later changes in the database are not seen.
        /// </summary>
        private DataRow GetKontoRow(Guid erlösKontoGuid)
        {
            // The table is shared by AddBuchungErlösKonto and GetBuchungskonto through this cache.
            if (erlösKontoTable == null)
            {
                var select = "SELECT * FROM GBErlöskonto";

                erlösKontoTable = new DataTable();
                using (var adapter = GBDB.Instance.CreateDataAdapter(select))
                {
                    adapter.Fill(erlösKontoTable);
                }
            }

            // The Guid is inserted as text into the filter expression; a Guid's text form contains
            // only hex digits and hyphens.
            var found = erlösKontoTable.Select($@"GUID='{erlösKontoGuid}'");
            if (found.Length == 0)
            {
                return null;
            }

            return found[0];
        }

        /// <summary>
        /// An explicit account wins. Otherwise revenue and credited types (VerringertUst, Abschlag,
        /// VnAn) fall back to AuftragsartErlöskonto, and every other type gets -1.
        /// </summary>
        private int GetKontoId(int? kontoId, BuchungsArt_V2? buchungsart)
        {
            int result;
            // For kontoId null and buchungsart Erloese with AuftragsartErlöskonto 4000, the result
            // is 4000; for type UST it would be -1.
            if (kontoId.HasValue)
            {
                result = kontoId.Value;
            }
            else if (buchungsart == BuchungsArt_V2.Erloese || IsAngerechnet(buchungsart))
            {
                result = AuftragsartErlöskonto;
            }
            else
            {
                result = -1;
            }

            return result;
        }

        /// <summary>
        /// Groups the three types that are set against earlier payments; ReplaceKontenInAbschlägen
        /// and GetKontoId use the same set.
        /// </summary>
        private bool IsAngerechnet(BuchungsArt_V2? buchungsart)
        {
            return buchungsart == BuchungsArt_V2.VerringertUst
                || buchungsart == BuchungsArt_V2.Abschlag
                || buchungsart == BuchungsArt_V2.VnAn;
        }

        /// <summary>
        /// The article's own account wins when the row exists and its "#Konto" holds an int; a
        /// missing row or DBNull falls back to modulKonto.
        /// </summary>
        private int? GetArtikelKonto(DataRow row, int? modulKonto)
        {
            // The pattern test is false for DBNull and for non-int values, so such rows also use
            // modulKonto.
            return row == null || !(row["#Konto"] is int artikelKonto)
                ? modulKonto
                : artikelKonto;
        }

        /// <summary>
        /// Resolves the account through article, module and order-type values, then adds a non-zero
        /// amount through AddBuchung. With no usable account it throws, except for the three
        /// credited types, which are dropped silently.
        /// </summary>
        public void AddBuchungErlösKonto(decimal betrag, double ustsatz, Guid erlösKontoGuid, BuchungsArt_V2 buchungsart, bool ustPflichtig, int? modulKonto, AbrechnungsartBerechnung berechnung)
        {
            // A Guid not found in GBErlöskonto gives null here, so only modulKonto and the
            // fallback remain.
            var row = GetKontoRow(erlösKontoGuid);

            var artikelKonto = GetArtikelKonto(row, modulKonto);

            // A null buchungsart cannot reach here, but GetKontoId takes a nullable to share the
            // code with IsAngerechnet.
            var kontoId = GetKontoId(artikelKonto, buchungsart);

            // 0 counts as a valid account; only negative results go to the error branch.
            if (kontoId > -1)
            {
                // Uses the backing field, not the Voransicht getter, so in file mode the
                // "voransicht" key is not read here. With the field set, all postings go to
                // account -1 and merge per type and rate.
                var kID = voransicht ? -1 : kontoId;

                // A zero amount is skipped after the account check, so a missing account still
                // throws even for 0.
                if (betrag != decimal.Zero)
                {
                    AddBuchung(betrag, ustsatz, kID, buchungsart, ustPflichtig);
                }
            }
            else if (buchungsart != BuchungsArt_V2.Abschlag && buchungsart != BuchungsArt_V2.VnAn && buchungsart != BuchungsArt_V2.VerringertUst)
            {
                // Owner may be null, in which case the main service parts of the message are
                // empty.
                throw new ApplicationException(string.Format(ml.ml_string(4649, @"Der Leistung '{0} - {1}' oder deren  Hauptleistung '{2} - {3}' wurde kein Konto zugewiesen."), berechnung.Paragraph, berechnung.Name, berechnung.Owner?.Paragraph ?? string.Empty, berechnung.Owner?.Name ?? string.Empty));
            }
        }

        /// <summary>
        /// Moves every credited posting to one account. Postings are not merged again afterwards,
        /// so two entries with equal keys can remain in Buchungen.
        /// </summary>
        public void ReplaceKontenInAbschlägen(int abschlagskontoId)
        {
            // Buchungen holds only Buchung objects; the cast in foreach would throw otherwise.
            foreach (Buchung buchung in Buchungen)
            {
                // Same type set as GetKontoId uses for the fallback account.
                if (IsAngerechnet(buchung.Buchungsart))
                {
                    buchung.KontoID = abschlagskontoId;
                }
            }
        }

        /// <summary>
        /// Only Erloese postings change; the parameter name matches the method above, but any
        /// account ID can be passed.
        /// </summary>
        public void ReplaceKontoInErlösen(int abschlagskontoId)
        {
            foreach (Buchung buchung in Buchungen)
            {
                if (buchung.Buchungsart == BuchungsArt_V2.Erloese)
                {
                    buchung.KontoID = abschlagskontoId;
                }
            }
        }

        /// <summary>
        /// Returns the "#Konto" value for a revenue account Guid, or null when the Guid is empty,
        /// no row is found, or the column is not an int.
        /// </summary>
        public int? GetBuchungskonto(Guid ErlöskontoId)
        {
            // Empty Guid returns early, so the table is not loaded for it.
            if (ErlöskontoId == Guid.Empty)
            {
                return null;
            }

            var erlöskontoRow = GetKontoRow(ErlöskontoId);

            // "as int?" gives null for DBNull instead of throwing.
            return erlöskontoRow?["#Konto"] as int?;
        }

        /// <summary>
        /// Filled lazily by GetKontoRow; stays null until the first lookup.
        /// </summary>
        private DataTable erlösKontoTable;
    }
}
