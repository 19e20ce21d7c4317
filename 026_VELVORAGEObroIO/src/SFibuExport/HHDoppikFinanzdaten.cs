/*
 * Builds an XML-serializable tree with root Finanzdaten. A Kopf carries sender, receiver and
 * creation-event data, followed by Anordnung entries that each hold positions filled from data
 * rows. Code in the assembly creates the object with parameter and hhData, adds to the internal
 * lists, and calls the SetData methods. These read row columns such as Datum, Frist, Betrag,
 * Ustsatz, Finanzposition and the address fields. Derived values (counts, sums, formatted dates)
 * are getters paired with empty setters: XmlSerializer writes them, but values read back are
 * discarded. Parameterless constructors exist only for the serializer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Data;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Contracts.SFibu.Data;
using VELVORA.GEObüro.Contracts.SFibu.IO;
using VELVORA.GEObüro.IO.SFibuExport.Extensions;

namespace VELVORA.GEObüro.IO.SFibuExport
{
    [XmlRoot(ElementName = "Finanzdaten")]
    public partial class HHDoppikFinanzdaten
    {
        /// <summary>
        /// Only the two-argument constructor builds this; the parameterless one leaves it null.
        /// </summary>
        public _Kopf Kopf;
        internal List<_Anordnung> anordnung = new List<_Anordnung>();

        /// <summary>
        /// Each get copies the list into a new array, so writing into that array does not reach
        /// anordnung. Because the setter is empty, deserialized entries are dropped.
        /// </summary>
        [XmlElement]
        public _Anordnung[] Anordnung
        {
            get { return this.anordnung.ToArray(); }
            set { }
        }

        public HHDoppikFinanzdaten(ISFibuParameter parameter, IHhData hhData)
        {
            Kopf = new _Kopf(parameter,hhData);
            
        }
        /// <summary>
        /// For XmlSerializer; Kopf stays null.
        /// </summary>
        public HHDoppikFinanzdaten() { }

        #region Anordnung
        /// <summary>
        /// A single payment order. SetData fixes its date and year, and positions are added to
        /// anordnung_Position by code inside the assembly.
        /// </summary>
        public class _Anordnung
        {
            /// <summary>
            /// Stays DateTime.MinValue until SetData runs.
            /// </summary>
            DateTime anordnungsdatum;

            public string Anordnungsdatum
            {
                // The "s" pattern gives yyyy-MM-ddTHH:mm:ss, and the first 10 characters keep
                // yyyy-MM-dd. An unset date yields 0001-01-01.
                get { return anordnungsdatum.Date.ToString("s").Substring(0, 10); }
                set { }
            }

            public string AnordnungsNummerExtern
            {
                get { return "1"; } // immer eins
                set { }
            }

            public int Haushaltsjahr { get; set; }

            internal List<_Anordnung_Position> anordnung_Position = new List<_Anordnung_Position>();

            [XmlElement]
            public _Anordnung_Position[] Anordnung_Position
            {
                get { return this.anordnung_Position.ToArray(); }
                set { }
            }

            /// <summary>
            /// Counts the backing list, so it always equals the number of serialized positions.
            /// </summary>
            public int Anzahl_Positionen
            {
                get { return anordnung_Position.Count; }
                set { }
            }

            /// <summary>
            /// Sums the gross amounts of the positions, so each position needs its SetData first;
            /// an empty list gives 0. Gross amounts of 119.00 and 11.90 sum to 130.90.
            /// </summary>
            public GermanDecimal Gesamtbetrag
            {
                get
                {
                    decimal d = new decimal();
                    foreach (HHDoppikFinanzdaten._Anordnung._Anordnung_Position item in anordnung_Position)
                    {
                        d += (item.Betragfaellig.Bruttobetrag.Value);
                    }
                    return new GermanDecimal(d);
                }
                set { }
            }

            /// <summary>
            /// Takes only the date part of Datum. The year comes from the caller, not from the row.
            /// </summary>
            internal void SetData(int haushaltsjahr, DataRow fibuRow)
            {
                this.anordnungsdatum = ((DateTime)fibuRow["Datum"]).Date;
                this.Haushaltsjahr = haushaltsjahr;
            }

            /// <summary>
            /// One line of an order. Its nested objects are created eagerly, so every element
            /// exists in the XML even when empty.
            /// </summary>
            public class _Anordnung_Position
            {
                public string Buchungstext, Verwendungszweck;

                /// <summary>
                /// SetData fills Veranlagungsjahr from the due date. APNummer is not set here and
                /// stays 0 unless a caller assigns it.
                /// </summary>
                public int APNummer, Veranlagungsjahr; // Pflichtfeld

                public _AGS_GKZ AGS_GKZ = new _AGS_GKZ();
                public _Kontierung Kontierung = new _Kontierung();
                public _KLR KLR = new _KLR();
                public string Waehrung = "EUR";
                public _BetragFaellig Betragfaellig = new _BetragFaellig();
                public _Personenkonto Personenkonto = new _Personenkonto();
                public string Typ = "111"; //ausgabe anordnung (3 stellen)
                public int Zahlungsart = 2;  //2=überweisung
                /// <summary>
                /// Fills the position in a fixed order: texts, GKZ, account assignment, KLR, due
                /// date and amounts, then the holder's address. Columns are cast directly (Nummer
                /// as Int64, Betrag as decimal, Ustsatz as float), so a DBNull or mismatched type
                /// throws InvalidCastException.
                /// </summary>
                internal void SetData(SFibuHHDoppik sFibuHH, DataRow row)
                {
                    this.Buchungstext = formatiere(sFibuHH, row, sFibuHH.Einstellungen.Buchungstext);
                    this.AGS_GKZ.Gemeindekennziffer = sFibuHH.Einstellungen.Gkz;
                    Int64 nummer = (Int64)row["Nummer"];
                    if (nummer < 0) { nummer = -nummer; }
                    Kontierung.SetData(sFibuHH.Einstellungen.Produktnummer, row);
                    KLR.SetData(sFibuHH.Einstellungen.Produktnummer, row);
                    this.Verwendungszweck = formatiere(sFibuHH, row, sFibuHH.Einstellungen.Verwendungszweck);

                    // Fälligkeit ist die Frist, wenn vorhanden, sonst das Datum
                    DateTime now = (DateTime)row[row.IsNull("Frist") ? "Datum" : "Frist"];

                    // Same yyyy-MM-dd truncation as Anordnungsdatum, applied to Frist or Datum.
                    this.Betragfaellig.Faelligkeitsdatum = now.Date.ToString("s").Substring(0, 10);
                    decimal dec = (decimal)row["Betrag"];
                    this.Betragfaellig.Nettobetrag = new GermanDecimal(dec);
                    this.Betragfaellig.Mehrwertsteuersatz = (float)row["Ustsatz"];
                    // The rate is divided in float, and the cast to decimal keeps at most 7
                    // significant digits, so 19 becomes 0.19. Tax is rounded to cents with
                    // midpoints away from zero. For example, net 10.05 at 19 gives 1.9095, which
                    // rounds to 1.91, for a gross of 11.96.
                    decimal tax = Math.Round((dec * (decimal)(Betragfaellig.Mehrwertsteuersatz / 100f)),2,MidpointRounding.AwayFromZero);
                    this.Betragfaellig.Bruttobetrag = new GermanDecimal(dec + tax);
                    // The year of the due date, which is Frist when present, otherwise Datum.
                    Veranlagungsjahr = now.Year;
                    
                    this.Personenkonto.PKvollstaendig.Inhaber.Personvollst.SetData(sFibuHH, row);
                }

                /// <summary>
                /// Returns format unchanged when it has no '$'. Otherwise $r becomes the invoice
                /// number, or StornierteRechnungsNr when the RechnungsStorno reports IsStorniert,
                /// and $pk becomes Kundennummer. The result then goes to Konverter with #Auftrag.
                /// Because of the `as` cast, a DBNull StornoNummer arrives as null. "RE $r PK $pk"
                /// with Nummer 123 and Kundennummer 45 becomes "RE 123 PK 45" before the Konverter
                /// pass.
                /// </summary>
                private string formatiere(SFibuHHDoppik sFibuHH, DataRow row, string format)
                {
                    if (format.IndexOf('$') >= 0)
                    {
                        var rsnr = new RechnungsStorno((Int64)row["Nummer"],row["StornoNummer"] as Int64?);
                        Int64? rechnungsnr = rsnr.IsStorniert ? (Int64?)rsnr.StornierteRechnungsNr : rsnr.RechnungsNummer;
                        format = format.Replace("$r", rechnungsnr.ToString());
                        format = format.Replace("$pk", row["Kundennummer"].ToString());
                        format = sFibuHH.Konverter.Konvertiere(format, (int)row["#Auftrag"]);
                    }
                    return format;
                }

                #region Subclasses
                public class _AGS_GKZ
                {
                    public string Gemeindekennziffer;
                }

                public class _Kontierung
                {
                    private enum Einnahme_Ausgabe
                    {
                        Einnahme = 1,
                        Ausgabe = 2
                    }

                    /// <summary>
                    /// Always 1 (Einnahme) here. The private enum serves only for readability; the
                    /// int is what gets serialized.
                    /// </summary>
                    public int Kennzeichen_Einnahme_Ausgabe = (int)Einnahme_Ausgabe.Einnahme;

                    public string
                        Produkt;
                    public string Konto;
                    public string Periode;   // ist der Monat in dem es gezahlt wird
                    public int Periode_Jahr;
                    public string
                        Kennzeichen_Kontenbereich,
                        Gliederung,
                        Gruppierung,
                        Unterkonto;
                    public string
                        Massnahme;
                    public string VV_Kontonummer;
                    public _Einnahmeart Einnahmeart = new _Einnahmeart();

                    /// <summary>
                    /// Produkt comes from settings, Konto from Finanzposition, and the period from
                    /// Datum compared with the current year. Kontenbereich, Gliederung, Gruppierung
                    /// and Unterkonto are the slash-separated parts of Finanzposition.
                    /// </summary>
                    internal void SetData(string produktnummer, DataRow row)
                    {
                        string fin = row["Finanzposition"].ToString();
                        this.Produkt = produktnummer;
                        this.Konto = GetKontonummer(row);
                        DateTime datum = (DateTime)row["Datum"];
                        // A row from an earlier year is moved to the current year with period
                        // "14". Otherwise the row's own year and a two-digit month apply, so March
                        // gives "03".
                        Periode_Jahr = datum.Year < DateTime.Now.Year ? DateTime.Now.Year : datum.Year;
                        Periode = datum.Year < DateTime.Now.Year
                                      ? 14.ToString()
                                      : datum.Month.ToString("d2");
                        // Appending "//" guarantees at least three parts, so the first three
                        // fields are always set, "" when missing. Unterkonto is set only when fin
                        // itself contains a slash. For example, "1/2" yields "1", "2", "" and "",
                        // while "1/2/3/4" gives Unterkonto "4".
                        string[] p = (fin + "//").Split("/".ToCharArray());
                        if (p.Length > 0)
                            this.Kennzeichen_Kontenbereich = p[0];
                        if (p.Length > 1)
                            this.Gliederung = p[1];
                        if (p.Length > 2)
                            this.Gruppierung = p[2];
                        if (p.Length > 3)
                            this.Unterkonto = p[3];
                    }

                    /// <summary>
                    /// Calls AppendChars(8, '0') before ShortenTo(8), the reverse of the order in
                    /// GetKostenartFrom.
                    /// </summary>
                    private string GetKontonummer(DataRow row)
                    {
                        // Umwandeln von Finanzposition in Kontonummer
                        string konto = row["Finanzposition"].ToString();
                        konto = konto.AppendChars(8, '0').ShortenTo(8);
                        return konto;
                    }

                    public class _Einnahmeart
                    {
                        public int PK_EA_Nummer = 911;
                    }
                }

                public class _KLR
                {
                    public string Kostenart, Leistungsdatum, Teilbetrag, Kostenstelle;
                    public string Kostentraeger = string.Empty;

                    /// <summary>
                    /// Kostenart comes from Finanzposition, and Kostenstelle is a fixed value. The
                    /// service date is taken from the current clock, not from the row.
                    /// </summary>
                    internal void SetData(string produktnummer, DataRow row)
                    {
                        this.Kostenart = GetKostenartFrom(row);
                        this.Kostenstelle = "5121010100";
                        // The pattern yyyy-M-d has no zero padding, unlike the yyyy-MM-dd dates
                        // elsewhere.
                        this.Leistungsdatum = string.Format("{0:yyyy-M-d}", DateTime.Now);
                        // Convert.ToDecimal throws on DBNull, so teilbetrag must be filled. "f2"
                        // writes two decimals using the current culture's separator.
                        this.Teilbetrag = Convert.ToDecimal(row["teilbetrag"]).ToString("f2");
                    }

                    /// <summary>
                    /// Also writes the intermediate value to Kostenart; SetData then overwrites it
                    /// with the result, which wraps that value in a leading 9 and a trailing 0.
                    /// </summary>
                    private string GetKostenartFrom(DataRow row)
                    {
                        string fin = row["Finanzposition"].ToString();
                        this.Kostenart = fin.ShortenTo(8).AppendChars(8,'0');
                        return string.Format("9{0}0",this.Kostenart);
                    }
                }

                public class _BetragFaellig
                {
                    public string Faelligkeitsdatum;
                    public GermanDecimal Bruttobetrag, Nettobetrag;
                    public float Mehrwertsteuersatz=0;
                }

                /// <summary>
                /// The nesting only produces the PKvollstaendig/Inhaber/Personvollst element path
                /// in the XML.
                /// </summary>
                public class _Personenkonto
                {
                    public _PKVollstaendig PKvollstaendig = new _PKVollstaendig();

                    public class _PKVollstaendig
                    {
                        public _Inhaber Inhaber = new _Inhaber();

                        public class _Inhaber
                        {
                            public _Adressstamm Personvollst = new _Adressstamm();
                        }
                    }
                }
                #endregion

            }
            #endregion
        }

        #region Adressstamm
        /// <summary>
        /// Address master data for the holder, filled from one row by SetData. A null string field
        /// is left out of the XML.
        /// </summary>
        public class _Adressstamm
        {
            public string PersonenNummer;
            public string Titel;
            public string Vorname;
            public string Namensbestandteil;
            public string Rechtsform;
            public string Empfaenger;
            public string Name;

            [XmlElement]
            public _Zusatzinfo[] Zusatzinfo;

            public _Adresse Adresse = new _Adresse();

            public int Anrede=1; // wenn nicht spezifiziert 1
            /// <summary>
            /// Private; used only to map into the int Anrede field.
            /// </summary>
            enum Anreden
            {
                keine = 1,
				Herr=2,
				Frau=3,
				Firma=4
            }

            public enum PersonenTypen
            {
                Natürliche_Person = 1,
                Juristische_Person = 2
            }

            public int PersonTyp = (int)PersonenTypen.Natürliche_Person;

            /// <summary>
            /// A non-empty Firma makes a juristic person: Name is set to Firma, and the contact
            /// person goes into Empfaenger. Otherwise the row is a natural person with first name,
            /// title and last name. Both branches then fill the address and split the house number.
            /// </summary>
            public void SetData(SFibuHHDoppik hh, DataRow dr)
            {
                // ?. does not catch DBNull; a DBNull Kundennummer gives "", so only PkVorsatz
                // remains.
                PersonenNummer = hh.Einstellungen.PkVorsatz + dr["Kundennummer"]?.ToString();
                // nur eines von Beiden wird besetzt Firma/Name
                string Firma=dr["Firma"].ToString();
                if (Firma.Length > 0)
                {
                    PersonTyp = (int)PersonenTypen.Juristische_Person;
                    Name = Firma;

                    Rechtsform = "999"; // Sonstige
                    Empfaenger = string.Empty;
                    // Empfaenger is built as salutation, title, Vorname and Nachname, each
                    // followed by a space except the last. Every part is skipped when DBNull.
                    if (!dr.IsNull("#Panrede"))
                        Empfaenger += (((ANREDE)dr["#Panrede"]).ToString())+" ";
                    if (!dr.IsNull("#Titel"))
                        Empfaenger += (((hh.TitelHash[(int) dr["#Titel"]]))+ " ");
                    if (!dr.IsNull("Vorname"))
                        Empfaenger += (dr["Vorname"]?.ToString() + " ");
                    if (!dr.IsNull("Nachname"))
                        Empfaenger += (dr["Nachname"]?.ToString());
                    // Compares the Anrede column with the string "Firma"; otherwise Anrede stays
                    // 1.
                    if ("Firma".Equals(dr["Anrede"])) Anrede = (int)Anreden.Firma;
                }
                else // EinzelpersonenAbrechnunge
                {
                    Vorname = dr["Vorname"].ToString();
                    // A second first name is joined with " und ", so "A" and "B" give "A und B".
                    if(!dr.IsNull("Vorname2")) Vorname += (" und " + dr["Vorname2"]?.ToString());
                    Titel = dr["#Titel"]!=DBNull.Value?hh.TitelHash[(int) dr["#Titel"]]:string.Empty;
                    Name = dr["Nachname"] as string;
                    // A second surname is appended with " / " only when it differs, so "X" and "Y"
                    // give "X / Y", while "X" and "X" stay "X".
                    if(!dr.IsNull("Nachname2") && dr["Nachname2"]?.ToString() != Name) Name += (" / " + dr["Nachname2"]?.ToString());
                    // as int? yields null for DBNull or a non-int value, so no case matches and
                    // Anrede stays 1. Only Herr and Frau are mapped.
                    switch (dr["#Panrede"] as int?)
                    {
                        case (int) ANREDE.Herr:
                            Anrede = (int) Anreden.Herr;
                            break;
                        case (int) ANREDE.Frau:
                            Anrede = (int) Anreden.Frau;
                            break;
                    }
                }

                Adresse.Postleitzahl = dr["PLZ"] as string;
                Adresse.Ort = dr["Ort"] as string;
                Adresse.Strasse = dr["Strasse"] as string;
                // Splits at the first non-digit: "12a" gives 12 and "a", and "12 a" keeps " a"
                // with its space. An all-digit value leaves Hausnummernzusatz null, and one that
                // starts with a letter leaves Hausnummer "".
                string hnr = dr["Hausnr"].ToString();
                Adresse.Hausnummer = hnr;
                for (int i = 0; i < hnr.Length; i++)
                {
                    // Hausnummernzusatz abtrennen
                    if (!Char.IsDigit(hnr[i]))
                    {
                        Adresse.Hausnummernzusatz = hnr.Substring(i);
                        Adresse.Hausnummer = hnr.Substring(0, i);
                        break;
                    }
                }
                Adresse.PLZ_Postfach = dr["PostfachPLZ"] as string;
                Adresse.Postfach = dr["Postfach"] as string;
                Adresse.Postfach_Ort = dr["PostfachOrt"] as string;
                // DBNull gives "". Otherwise the int key is looked up in LandHash.
                Adresse.Land = dr["#Land"]!=DBNull.Value?hh.LandHash[(int)dr["#Land"]]:string.Empty;

            }

            #region Subclasses
            public class _Adresse
            {
                public string Hausnummer;
                public string Ortsteil;
                public string Ort;
                public string Postleitzahl;
                public string Strasse;
                public string Hausnummernzusatz;
                public string Land;
                public string PLZ_Postfach;
                public string Postfach;
                public string Postfach_Ort;

                private enum StatusWerte
                {
                    Verwaltungsintern=1,
                    Extern=2
                }
            }

            public class _Zusatzinfo
            {
                public int schluessel;

                public string wert;
            }

            public enum SchluesselWerte
            {
                Telefon=1, Telefax=2, Mobil=3, EMail=4,Internet=5,Umsatzsteuer_ID=6,Insolvenz=7,Sonstiges=8
            }
            #endregion
        }
        #endregion
    }
    #region Kopf
    public partial class HHDoppikFinanzdaten
    {
        public class _Kopf
        {
            public string Schnittstellenversion = "01.00";
            public Adressat Absender;
            public Adressat Empfaenger;

            public _Ereignis Ereignis=new _Ereignis();

            /// <summary>
            /// Only the Absender gets a _Verfahren. Behoerde and Fachbereich of both stay unset
            /// until SetData is called on each Adressat.
            /// </summary>
            public _Kopf(ISFibuParameter parameter, IHhData hhData)
            {
                this.Absender = new Adressat(true,parameter,hhData);
                this.Empfaenger = new Adressat(false,parameter,hhData);
            }

            public _Kopf()
            {
                
            }

            #region Subclasses
            public class _Ereignis
            {
                enum VerarbeitungsHinweise
                {
                    Soll = 1, Ist = 2, Soll_und_Ist = 3, Kassenanordnung = 4, KLR = 5, PK_Stamm = 6, AdressStamm = 7
                }
                
                /// <summary>
                /// 4 matches Kassenanordnung in the private enum above.
                /// </summary>
                public int Verarbeitungshinweis = 4; 
                /// <summary>
                /// Taken when the Kopf is built, not when it is serialized.
                /// </summary>
                public DateTime Erstellungszeitpunkt = DateTime.Now;
                public string Beschreibung = string.Empty;// <xs:pattern value=".{0,255}" />
            }

            public class Adressat
            {
                /// <summary>
                /// Set only by the parameterized constructors. SetData relies on it, so an instance
                /// from the parameterless constructor cannot look up an address.
                /// </summary>
                readonly IHhData hhData;
                readonly ISFibuParameter parameter;
                public string Behoerde;
                public string Fachbereich = string.Empty;

                public _Verfahren Verfahren;
				/// <summary>
				/// Delegates with mitVerfahren false, so no _Verfahren is created.
				/// </summary>
				public Adressat(ISFibuParameter parameter, IHhData hhData) : this(false,parameter, hhData)
				{
				}

			    public Adressat(bool mitVerfahren, ISFibuParameter parameter, IHhData hhData)
                {
                    this.hhData = hhData;
                    this.parameter = parameter;
                    if(mitVerfahren) Verfahren = new _Verfahren(parameter);
                }

                public Adressat()
                {
                    
                }

                /// <summary>
                /// Acts only on a boxed int; a long, DBNull or anything else leaves the fields
                /// unchanged. GetFirma's text is split on CR and LF with empty entries dropped: the
                /// first line goes to Behoerde, the second to Fachbereich, and the rest is ignored.
                /// "Amt\r\nAbteilung\r\nStraße" gives "Amt" and "Abteilung".
                /// </summary>
                public void SetData(object adressID)
                {
                    if (adressID is int)
                    {
                        string adresse = hhData.GetFirma((int)adressID);
                        if (adresse != null)
                        {
                            string[] adressBestandteile = adresse.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                            if (adressBestandteile.Length>0)
                                Behoerde = adressBestandteile[0];
                            if (adressBestandteile.Length > 1)
                                Fachbereich = adressBestandteile[1];
                        }
                    }
                }

                public class _Verfahren
                {
                    public string firma;
                    public string produkt;
                    public string version;

                    /// <summary>
                    /// Copies the company name, product name and version from the parameter, so the
                    /// sender's XML names the software that produced the file.
                    /// </summary>
                    public _Verfahren(ISFibuParameter parameter)
                    {
                        this.firma = parameter.CompanyName;
                        this.produkt = parameter.ProductName;
                        this.version = parameter.AssemblyProductVersion;
                    }
                    public _Verfahren() //Parameterlose Konstruktoren für den XML-Serializer
                    {
                        
                    }
                    
                }
            }
            #endregion
        }
    }
    #endregion
}
