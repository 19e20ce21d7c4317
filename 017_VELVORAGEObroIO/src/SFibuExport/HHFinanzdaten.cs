/*
 * Builds the cameral HH transfer document that XmlSerializer writes under the root element
 * "Finanzdaten". The header comes from the export parameters and budget data. The caller adds
 * orders to the internal list, and positions to each order's list, then fills them through SetData
 * from the export's data rows. The XML-visible arrays, position count and total are computed from
 * those lists each time they are read. They therefore always follow the positions added so far.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml.Serialization;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Contracts.SFibu.Data;
using VELVORA.GEObüro.Contracts.SFibu.IO;
using Position = VELVORA.GEObüro.IO.SFibuExport.HHDoppikFinanzdaten._Anordnung._Anordnung_Position;

namespace VELVORA.GEObüro.IO.SFibuExport
{
    /// <summary>
    /// The cameral HH transfer file (.xfi) that SFibuHH writes: the header, amounts and payer of
    /// HHDoppikFinanzdaten, with each position booked on a budget item (Kontierung after the
    /// Finanzposition "Kontenbereich/Gliederung/Gruppierung/Unterkonto") and the budget year taken
    /// from the invoice date.
    /// </summary>
    [XmlRoot(ElementName = "Finanzdaten")]
    public class HHFinanzdaten
    {
        public HHDoppikFinanzdaten._Kopf Kopf;
        internal List<_Anordnung> anordnung = new List<_Anordnung>();

        [XmlElement]
        public _Anordnung[] Anordnung
        {
            // ToArray hands out a copy, so orders must be added to the anordnung list; adding to
            // the returned array changes nothing.
            get { return anordnung.ToArray(); }
            // The empty setter only gives XmlSerializer the read/write property it serializes; any
            // value assigned is ignored.
            set { }
        }

        public HHFinanzdaten(ISFibuParameter parameter, IHhData hhData)
        {
            Kopf = new HHDoppikFinanzdaten._Kopf(parameter, hhData);
        }

        /// <summary>
        /// Parameterless constructor for XmlSerializer; Kopf stays null here.
        /// </summary>
        public HHFinanzdaten() { }

        public class _Anordnung
        {
            public string Anordnungsdatum;
            /// <summary>
            /// Stays "1" unless the caller sets another external order number.
            /// </summary>
            public string AnordnungsNummerExtern = "1";
            public int Haushaltsjahr;

            internal List<_Anordnung_Position> anordnung_Position = new List<_Anordnung_Position>();

            [XmlElement]
            public _Anordnung_Position[] Anordnung_Position
            {
                get { return anordnung_Position.ToArray(); }
                set { }
            }

            public int Anzahl_Positionen
            {
                get { return anordnung_Position.Count; }
                set { }
            }

            public GermanDecimal Gesamtbetrag
            {
                get
                {
                    // Sums the gross amounts of the positions added so far; for example, positions
                    // of 12.50 and 119.00 give 131.50.
                    decimal summe = 0;
                    foreach (var position in anordnung_Position)
                        summe += position.Betragfaellig.Bruttobetrag.Value;
                    return new GermanDecimal(summe);
                }
                set { }
            }

            internal void SetData(SFibuHH sFibuHH, DataRow fibuRow)
            {
                // Date drops the time of day, so the order date has no time part and the budget
                // year is the year of the invoice date.
                DateTime datum = ((DateTime)fibuRow["Datum"]).Date;
                Anordnungsdatum = datum.ToString("yyyy-MM-dd");
                Haushaltsjahr = datum.Year;
            }

            public class _Anordnung_Position
            {
                public string Buchungstext, Verwendungszweck;
                public int APNummer, Veranlagungsjahr;
                public Position._AGS_GKZ AGS_GKZ = new Position._AGS_GKZ();
                public _Kontierung Kontierung = new _Kontierung();
                public string Waehrung = "EUR";
                public Position._BetragFaellig Betragfaellig = new Position._BetragFaellig();
                public Position._Personenkonto Personenkonto = new Position._Personenkonto();
                public string Typ = "111";
                public int Zahlungsart = 2;

                /// <summary>
                /// Due is the Frist, else the invoice date; the tax is rounded to cents, away from
                /// zero, as in the double-entry export.
                /// </summary>
                internal void SetData(SFibuHH sFibuHH, DataRow row)
                {
                    Buchungstext = Formatiere(sFibuHH, row, sFibuHH.Einstellungen.Buchungstext);
                    Verwendungszweck = Formatiere(sFibuHH, row, sFibuHH.Einstellungen.Verwendungszweck);
                    AGS_GKZ.Gemeindekennziffer = sFibuHH.Einstellungen.Gkz;
                    // Splits the Finanzposition of the row into the four budget item parts.
                    Kontierung.SetData(row);

                    // The due date is Frist when it is set, otherwise the invoice Datum.
                    // Veranlagungsjahr takes its year from this due date, so it can differ from
                    // the order's Haushaltsjahr.
                    DateTime fällig = (DateTime)row[row.IsNull("Frist") ? "Datum" : "Frist"];
                    Betragfaellig.Faelligkeitsdatum = fällig.ToString("yyyy-MM-dd");
                    decimal netto = (decimal)row["Betrag"];
                    Betragfaellig.Nettobetrag = new GermanDecimal(netto);
                    Betragfaellig.Mehrwertsteuersatz = (float)row["Ustsatz"];
                    // The float rate is divided by 100 before the decimal conversion. For example,
                    // netto 10.50 at 19 gives 1.995, which rounds away from zero to 2.00, so the
                    // gross amount is 12.50.
                    decimal steuer = Math.Round(netto * (decimal)(Betragfaellig.Mehrwertsteuersatz / 100f), 2, MidpointRounding.AwayFromZero);
                    Betragfaellig.Bruttobetrag = new GermanDecimal(netto + steuer);
                    Veranlagungsjahr = fällig.Year;

                    SetPerson(sFibuHH, row, Personenkonto.PKvollstaendig.Inhaber.Personvollst);
                }

                /// <summary>
                /// In a text with '$', $r becomes the (cancelled) invoice number and $pk the
                /// customer number; the variable replacer then gets the rest.
                /// </summary>
                private static string Formatiere(SFibuHH sFibuHH, DataRow row, string format)
                {
                    // Without a '$' the text is returned as it is and does not pass through the
                    // variable replacer.
                    if (format == null || format.IndexOf('$') < 0)
                        return format;
                    var rsnr = new RechnungsStorno((Int64)row["Nummer"], row["StornoNummer"] as Int64?);
                    // A cancellation document shows the number of the invoice it cancels instead
                    // of its own.
                    format = format.Replace("$r", (rsnr.IsStorniert ? rsnr.StornierteRechnungsNr : rsnr.RechnungsNummer).ToString());
                    format = format.Replace("$pk", row["Kundennummer"].ToString());
                    // The order id (#Auftrag) gives the replacer the context for the remaining
                    // variables.
                    return sFibuHH.Konverter.Konvertiere(format, (int)row["#Auftrag"]);
                }

                private static void SetPerson(SFibuHH sFibuHH, DataRow row, HHDoppikFinanzdaten._Adressstamm person)
                {
                    // The person number is the configured prefix followed by the customer number.
                    person.PersonenNummer = sFibuHH.Einstellungen.PkVorsatz + row["Kundennummer"];
                    string firma = row["Firma"].ToString();
                    // A row with a company name becomes a legal person named after the company;
                    // first name and title are not set. Otherwise the row is a natural person, and
                    // PersonTyp keeps its default.
                    if (firma.Length > 0)
                    {
                        person.PersonTyp = (int)HHDoppikFinanzdaten._Adressstamm.PersonenTypen.Juristische_Person;
                        person.Name = firma;
                    }
                    else
                    {
                        person.Vorname = row["Vorname"].ToString();
                        person.Name = row["Nachname"] as string;
                        // The title and the country are looked up by their ids in the exporter's
                        // tables; a null id gives an empty string.
                        person.Titel = row.IsNull("#Titel") ? string.Empty : sFibuHH.TitelHash[(int)row["#Titel"]];
                    }
                    person.Adresse.Postleitzahl = row["PLZ"] as string;
                    person.Adresse.Ort = row["Ort"] as string;
                    person.Adresse.Strasse = row["Strasse"] as string;
                    person.Adresse.Hausnummer = row["Hausnr"].ToString();
                    person.Adresse.Land = row.IsNull("#Land") ? string.Empty : sFibuHH.LandHash[(int)row["#Land"]];
                }

                public class _Kontierung
                {
                    /// <summary>1 = Einnahme.</summary>
                    public int Kennzeichen_Einnahme_Ausgabe = 1;
                    public string Kennzeichen_Kontenbereich, Gliederung, Gruppierung, Unterkonto;

                    internal void SetData(DataRow row)
                    {
                        // Appending "///" guarantees at least four parts. For example, "1/23"
                        // gives "1", "23", "" and "", and a null column gives four empty parts.
                        // Parts after the fourth are dropped.
                        string[] teile = (row["Finanzposition"] + "///").Split('/');
                        Kennzeichen_Kontenbereich = teile[0];
                        Gliederung = teile[1];
                        Gruppierung = teile[2];
                        Unterkonto = teile[3];
                    }
                }
            }
        }
    }
}
