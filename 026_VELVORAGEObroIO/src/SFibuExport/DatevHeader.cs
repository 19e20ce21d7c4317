/*
 * Describes the header record of an accounting CSV export as a class whose fields carry
 * FieldDescription attributes numbered 1 to 31. The class is bound to CsvFieldDescriptorConverter
 * through its TypeConverter attribute. The constructor supplies the Berater and Mandant numbers,
 * the account number length and the date range, and derives the fiscal-year start. Fixed values
 * such as the "EXTF" marker and version 510 come from field initializers. The nested enums give
 * the codes these fields hold: some by numeric value (UseEnumValue), some through Description
 * strings.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using VELVORA.Core.ComponentModel;

namespace VELVORA.GEObüro.IO.SFibuExport
{
    /// <summary>
    /// The first FieldDescription argument matches each field's header position. Where it can be
    /// checked, the second argument equals the value's width: 4 for "EXTF", 17 for the 17-character
    /// timestamp pattern and 8 for yyyyMMdd. Formatname and Formatversion are readonly, and neither
    /// an initializer nor the constructor assigns them. They therefore stay at their first member,
    /// Buchungsstapel, which matches the Datenkategorie default. Mutable strings and nullables
    /// start as null unless a caller sets them, and ErzeugtAm takes the local time at construction.
    /// </summary>
    [TypeConverter(typeof(CsvFieldDescriptorConverter<DatevHeader>))]
    public class DatevHeader
    {
        /// <summary>
        /// Field 3 uses UseEnumValue, so the explicit numbers matter, not the declaration order.
        /// The values are deliberately out of order, and renumbering a member changes what the
        /// field carries.
        /// </summary>
        public enum Datenkategorien
        {
            Buchungsstapel = 21,
            WiederkehrendeBuchungen = 65,
            Buchungstextkonstanten = 67,
            Sachkontenbeschriftungen = 20,
            KontoNotizen = 47,
            DebitorenKreditoren = 16,
            Textschlüssel = 44,
            Zahlungsbedingungen = 46,
            DiverseAdressen = 48,
            BuchungssätzeDerAnlagenbuchführung = 63,
            FilialenDerAnlagenbuchführung = 62
        }


        /// <summary>
        /// The members are implicitly numbered from 0. Description supplies spellings that a member
        /// name cannot hold, such as a slash or hyphen. Unlike Datenkategorien and Formatversionen,
        /// this enum has no KontoNotizen member.
        /// </summary>
        public enum Formatnamen
        {
            Buchungsstapel,
            Wiederkehrende_Buchungen,
            Buchungstextkonstanten,
            Kontenbeschriftungen,
            [Description("Debitoren/Kreditoren")]
            DebitorenKreditoren,
            Textschlüssel,
            Zahlungsbedingungen,
            Diverse_Adressen,
            [Description("Anlagebuchführung-Buchungssatzvorlagen")]
            AnlagebuchführungBuchungssatzvorlagen,
            [Description("Anlagenbuchführung-Filialen")]
            AnlagenbuchführungFilialen,
        }

        /// <summary>
        /// Each member holds its version only as a Description string. The implicit values 0 to 10
        /// bear no numeric relation to the Datenkategorien codes; only the member names run roughly
        /// parallel.
        /// </summary>
        [TypeConverter(typeof(GenericEnumConverter))]
        public enum Formatversionen
        {
            [Description("7")]
            Buchungsstapel,
            [Description("2")]
            WiederkehrendeBuchungen,
            [Description("1")]
            Buchungstextkonstaten,
            [Description("2)")]
            Kontenbeschriftungen,
            [Description("1")]
            KontoNotizen,
            [Description("4")]
            DebitorenKreditoren,
            [Description("2")]
            Textschlüssel,
            [Description("2")]
            Zahlungsbedingungen,
            [Description("2")]
            DiverseAdressem,
            [Description("1")]
            BuchungssätzeDerAnlagenbuchführung,
            [Description("1")]
            FilialenDerAnlagenbuchführung
        }

        /// <summary>
        /// Field 20 uses UseEnumValue, so these explicit numbers apply. That field is nullable and
        /// starts as null, so leaving it unset differs from choosing unabhängig (0).
        /// </summary>
        public enum Rechnungslegungszwecke
        {
            unabhängig = 0,
            Handelsrecht = 50,
            Steuerrecht = 30,
            IFRS = 64,
            Kalkulatorik = 40,
            Reserviert = 11,
            Reserviert2 = 12,
        }

        /// <summary>
        /// 1
        /// </summary>
        [FieldDescription(1, 4, WrapText = "\"")]
        public readonly string FormatKZ = "EXTF";

        /// <summary>
        /// 2
        /// </summary>
        [FieldDescription(2, 3)]
        public readonly int Versionsnummer = 510;

        /// <summary>
        /// 3
        /// </summary>
        [FieldDescription(3, 2, UseEnumValue = true)]
        public readonly Datenkategorien Datenkategorie = Datenkategorien.Buchungsstapel;

        /// <summary>
        ///  4
        /// </summary>
        [FieldDescription(4,
            Int32.MaxValue,
            WrapText = "\"")]
        public readonly Formatnamen Formatname;

        /// <summary>
        /// 5
        /// </summary>
        [FieldDescription(5, 3)]
        public readonly Formatversionen Formatversion;
 
        /// <summary>
        /// 6
        /// </summary>
        [FieldDescription(6, 17, Format = "yyyyMMddHHmmssfff")] //timestamp
        public DateTime? ErzeugtAm = DateTime.Now;

        /// <summary>
        /// 7
        /// Bleibt leer
        /// </summary>
        [FieldDescription(7, 17)]
        public readonly string Zeichnernummer = string.Empty;
  
        /// <summary>
        /// herkunft
        /// 8
        /// </summary>
        [FieldDescription(8, 2, WrapText = "\"")]
        public string Herkunft;

        /// <summary>
        /// ExportiertVon,  bleibt leer
        /// 9
        /// </summary>
        [FieldDescription(9, 25, WrapText = "\"")]
        public string ExportiertVon;

        /// <summary>
        /// ImportiertVon,  bleibt leer
        /// 10
        /// </summary>
        [FieldDescription(10, 25, WrapText = "\"")]
        public readonly string ImportiertVon;

        /// <summary>
        /// 11
        /// </summary>
        [FieldDescription(11, 7)] //fibu --> Beraternummer
        public readonly int Berater;

        /// <summary>
        /// 12
        /// </summary>
        [FieldDescription(12, 5)] //fibu --> Mandantennummer
        public readonly int Mandant;

        /// <summary>
        /// 13
        /// </summary>
        [FieldDescription(13, 8, Format = "yyyyMMdd")]
        public readonly DateTime WJBeginn;

        /// <summary>
        /// 14
        /// </summary>
        [Required, FieldDescription(14, 1)] //fibu --> Sachkontenlaenge
        public readonly int Sachkontennummernlänge;
        

        /// <summary>
        /// 15
        /// </summary>
        [FieldDescription(15, 8, Format = "yyyyMMdd")]
        public readonly DateTime DatumVon;

        /// <summary>
        /// 16
        /// </summary>
        [FieldDescription(16, 8, Format = "yyyyMMdd")]
        public readonly DateTime DatumBis;

        /// <summary>
        /// 17
        /// </summary>
        [FieldDescription(17, 30, WrapText = "\"")]
        public string Bezeichnung;

        /// <summary>
        /// 18
        /// Bleibt leer
        /// </summary>
        [FieldDescription(18, 2, WrapText = "\"")]
        public string Diktatkürzel;


        /// <summary>
        /// 19
        /// Bleibt leer
        /// </summary>
        [FieldDescription(19, 1)]
        public int? Buchungstyp;

        /// <summary>
        /// 20
        /// Bleibt leer
        /// </summary>
        [FieldDescription(20, 2, UseEnumValue = true)]
        public Rechnungslegungszwecke? Rechnungslegungszweck;
               
        /// <summary>
        /// 21
        /// Bleibt leer
        /// </summary>
        [FieldDescription(21, 1)]
        public bool? Festschreibung;

        /// <summary>
        /// 22
        /// Bleibt leer
        /// </summary>
        [FieldDescription(22, 3, WrapText = "\"")]
        public string WKZ;
 
        /// <summary>
        /// 23
        /// Reserviert, ist leer
        /// </summary>
        [FieldDescription(23, 0)]
        public int? Reserviert;

        /// <summary>
        /// 24
        /// Bleibt Leer
        /// </summary>
        [FieldDescription(24, Int32.MaxValue, WrapText = "\"")]
        public string Derivatskennzeichen;
        
        /// <summary>
        /// 25
        /// Reserviert, ist leer
        /// </summary>
        [FieldDescription(25, 0)]
        public int? Reserviert1;
        
        /// <summary>
        /// 26
        /// Reserviert, ist leer
        /// </summary>
        [FieldDescription(26, 0)]
        public int? Reserviert2;

        /// <summary>
        /// 27
        /// </summary>
        [FieldDescription(27, Int32.MaxValue, WrapText = "\"")]
        public string SKR;
        
        /// <summary>
        ///  28
        ///  Bleibt leer
        /// </summary>
        [FieldDescription(28, Int32.MaxValue)]
        public int? BranchenlösungsId;
        
        /// <summary>
        /// 29
        /// Reserviert, ist leer
        /// </summary>
        [FieldDescription(29, 0)]
        public int? Reserviert3;

        /// <summary>
        /// 30
        /// Bleibt leer
        /// </summary>
        [FieldDescription(30, 0, WrapText = "\"")]
        public string Reserviert4;

        /// <summary>
        /// 31
        /// </summary>
        [FieldDescription(31, 16, WrapText = "\"")]
        public string Anwendungsinformation;

        /// <summary>
        /// Assigns only the identity and period fields; everything else keeps its initializer or
        /// default. No argument is validated, so for example a datumBis before datumVon is stored
        /// as given.
        /// </summary>
        public DatevHeader(int berater, int mandant, int sachkontennummernlänge, DateTime datumVon, DateTime datumBis)
        {
            Berater = berater;
            Mandant = mandant;

            // Always 1 January of datumVon's year, with the time dropped. A datumVon of 15 May at
            // noon gives 1 January at midnight of the same year.
            WJBeginn = new DateTime(datumVon.Year, 1, 1);

            // Stored unchanged, although the field is marked Required and given width 1 in its
            // FieldDescription.
            Sachkontennummernlänge = sachkontennummernlänge;
            DatumVon = datumVon;
            DatumBis = datumBis;
        }
    }
}
