/*
 * Holds one booking row of a DATEV booking batch. Each public field carries a FieldDescription
 * numbered 1 to 116 in declaration order, together with a width and an optional number or date
 * format or quote wrapping. The class-level TypeConverter names CsvFieldDescriptorConverter for
 * this type. The constructor fixes amount, account, contra account and document date as readonly
 * fields; all other columns are plain fields that a caller sets after construction.
 */
using VELVORA.Core.IO;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;


namespace VELVORA.GEObüro.IO.SFibuExport
{
    [TypeConverter(typeof(CsvFieldDescriptorConverter<DatevBuchungsstapel>))]
    public class DatevBuchungsstapel
    {
        /// <summary>
        /// Marker for column 2. S is the enum's zero value, so a new row holds S until
        /// SollHabenKennzeichen is set.
        /// </summary>
        public enum Kennzeichen
        {
            S,
            H
        }

        /// <summary>
        /// Booking type for column 96. Each member carries a two-letter Description, matching that
        /// column's width of 2.
        /// </summary>
        public enum Buchungstypen
        {
            [Description("AA")]
            AngeforderteAnzahlung_Abschlagsrechnung,
            [Description("AG")]
            ErhalteneAnzahlung_Geldeingang,
            [Description("AV")]
            ErhalteneAnzahlung_Verbindlichkeit,
            [Description("SR")]
            Schlussrechnung,
            [Description("SU")]
            Schlussrechnung_Umbuchung,
            [Description("SG")]
            Schlussrechnung_Geldeingang,
            [Description("SO")]
            Sonstige,
        }

        /// <summary>
        /// Umsatz, Konto, Gegenkonto and Belegdatum are readonly, so this is the only place they
        /// can be set, and a row cannot be moved to other accounts later.
        /// </summary>
        public DatevBuchungsstapel(decimal umsatz, string konto, string gegenKonto, DateTime belegDatum)
        {
            // The sign is dropped, so -150.25 becomes 150.25. Only SollHabenKennzeichen and the
            // account pair can therefore carry a booking's direction.
            Umsatz = Math.Abs(umsatz);
            Konto = konto;
            Gegenkonto = gegenKonto;
            Belegdatum = belegDatum;
        }

        /// <summary>
        /// Column 1 allows up to 13 characters with two decimals and is the only field marked
        /// Required.
        /// </summary>
        [FieldDescription(1, 13, Format = "F2"), Required]
        public readonly decimal Umsatz;
        /// <summary>
        /// WrapText puts a double quote around the value. Here it is set on text and enum columns,
        /// and never on numeric, date or bool columns.
        /// </summary>
        [FieldDescription(2, 1, WrapText = "\"")]
        public Kennzeichen SollHabenKennzeichen;
        /// <summary>
        /// Columns 3 to 6 form one block: WKZUmsatz and WKZBasisumsatz are three-character quoted
        /// codes, Kurs takes six decimals and Basisumsatz takes two.
        /// </summary>
        [FieldDescription(3, 3, WrapText = "\"")]
        public string WKZUmsatz;
        [FieldDescription(4, 11, Format = "f6")]
        public decimal? Kurs;
        [FieldDescription(5, 13, Format = "f2")]
        public decimal? Basisumsatz;
        [FieldDescription(6, 3, WrapText = "\"")]
        public string WKZBasisumsatz;
        /// <summary>
        /// Konto and Gegenkonto are strings of width 9 but, unlike the other text columns, they are
        /// not quote-wrapped.
        /// </summary>
        [FieldDescription(7, 9)]
        public readonly string Konto;
        [FieldDescription(8, 9)]
        public readonly string Gegenkonto;
        /// <summary>
        /// Width 2 fits the correction-plus-tax-key strings built by the DatevBuSchlüssel classes,
        /// such as "08".
        /// </summary>
        [FieldDescription(9, 2, WrapText = "\"")]
        public string BUSchlüssel;
        /// <summary>
        /// Only day and month are written, so 5 March becomes "0503"; the year is not part of this
        /// column.
        /// </summary>
        [FieldDescription(10, 4, Format = "ddMM")]
        public readonly DateTime Belegdatum;
        [FieldDescription(11, 12, WrapText = "\"")]
        public string Belegfeld1;
        [FieldDescription(12, 12, WrapText = "\"")]
        public string Belegfeld2;
        [FieldDescription(13, 11, Format = "f2")]
        public decimal? Skonto;
        [FieldDescription(14, 60, WrapText = "\"")]
        public string Buchungstext;
        [FieldDescription(15, 1)]
        public bool? Postensperre;
        [FieldDescription(16, 9, WrapText = "\"")]
        public string DiverseAdressnummern;
        [FieldDescription(17, 3)]
        public int? Geschäftspartnerbank;
        [FieldDescription(18, 2)]
        public int? Sachverhalt;
        [FieldDescription(19, 1)]
        public bool? Zinssperre;
        /// <summary>
        /// Beleglink and every Beleginfo content column allow 210 characters, while their type
        /// columns allow 20.
        /// </summary>
        [FieldDescription(20, 210, WrapText = "\"")]
        public string Beleglink;
        /// <summary>
        /// Columns 21 to 36 are eight type/content pairs, with BeleginfoArtN at an odd column
        /// number and BeleginfoInhaltN directly after it.
        /// </summary>
        [FieldDescription(21, 20, WrapText = "\"")]
        public string BeleginfoArt1;
        [FieldDescription(22, 210, WrapText = "\"")]
        public string BeleginfoInhalt1;
        [FieldDescription(23, 20, WrapText = "\"")]
        public string BeleginfoArt2;
        [FieldDescription(24, 210, WrapText = "\"")]
        public string BeleginfoInhalt2;
        [FieldDescription(25, 20, WrapText = "\"")]
        public string BeleginfoArt3;
        [FieldDescription(26, 210, WrapText = "\"")]
        public string BeleginfoInhalt3;
        [FieldDescription(27, 20, WrapText = "\"")]
        public string BeleginfoArt4;
        [FieldDescription(28, 210, WrapText = "\"")]
        public string BeleginfoInhalt4;
        [FieldDescription(29, 20, WrapText = "\"")]
        public string BeleginfoArt5;
        [FieldDescription(30, 210, WrapText = "\"")]
        public string BeleginfoInhalt5;
        [FieldDescription(31, 20, WrapText = "\"")]
        public string BeleginfoArt6;
        [FieldDescription(32, 210, WrapText = "\"")]
        public string BeleginfoInhalt6;
        [FieldDescription(33, 20, WrapText = "\"")]
        public string BeleginfoArt7;
        [FieldDescription(34, 210, WrapText = "\"")]
        public string BeleginfoInhalt7;
        [FieldDescription(35, 20, WrapText = "\"")]
        public string BeleginfoArt8;
        [FieldDescription(36, 210, WrapText = "\"")]
        public string BeleginfoInhalt8;
        [FieldDescription(37, 8, WrapText = "\"")]
        public string KOST1;
        [FieldDescription(38, 8, WrapText = "\"")]
        public string KOST2;
        /// <summary>
        /// Unlike the decimal amount columns, KOSTMenge, EUSteuersatz and EUSteuersatzAnzahlungen
        /// are float, which cannot hold every two-decimal value exactly.
        /// </summary>
        [FieldDescription(39, 12, Format = "f2")]
        public float? KOSTMenge;
        [FieldDescription(40, 15, WrapText = "\"")]
        public string UstIdNr;
        [FieldDescription(41, 5, Format = "f2")]
        public float? EUSteuersatz;
        [FieldDescription(42, 1, WrapText = "\"")]
        public string AbwVersteuerungsart;
        [FieldDescription(43, 3)]
        public int? SachverhaltL_L;
        [FieldDescription(44, 3)]
        public int? FunktionsergänzungL_L;
        [FieldDescription(45, 1)]
        public int? BU49Hauptfunktionstyp;
        [FieldDescription(46, 2)]
        public int? BU49Hauptfunktionsnummer;
        [FieldDescription(47, 3)]
        public int? BU49Funktionsergänzung;
        /// <summary>
        /// Columns 48 to 87 are twenty Zusatzinformation type/content pairs laid out like the
        /// Beleginfo pairs: type width 20, content width 210.
        /// </summary>
        [FieldDescription(48, 20, WrapText = "\"")]
        public string ZusatzinformationArt1;
        [FieldDescription(49, 210, WrapText = "\"")]
        public string ZusatzinformationInhalt1;
        [FieldDescription(50, 20, WrapText = "\"")]
        public string ZusatzinformationArt2;
        [FieldDescription(51, 210, WrapText = "\"")]
        public string ZusatzinformationInhalt2;
        [FieldDescription(52, 20, WrapText = "\"")]
        public string ZusatzinformationArt3;
        [FieldDescription(53, 210, WrapText = "\"")]
        public string ZusatzinformationInhalt3;
        [FieldDescription(54, 20, WrapText = "\"")]
        public string ZusatzinformationArt4;
        [FieldDescription(55, 210, WrapText = "\"")]
        public string ZusatzinformationInhalt4;
        [FieldDescription(56, 20, WrapText = "\"")]
        public string ZusatzinformationArt5;
        [FieldDescription(57, 210, WrapText = "\"")]
        public string ZusatzinformationInhalt5;
        [FieldDescription(58, 20, WrapText = "\"")]
        public string ZusatzinformationArt6;
        [FieldDescription(59, 210, WrapText = "\"")]
        public string ZusatzinformationInhalt6;
        [FieldDescription(60, 20, WrapText = "\"")]
        public string ZusatzinformationArt7;
        [FieldDescription(61, 210, WrapText = "\"")]
        public string ZusatzinformationInhalt7;
        [FieldDescription(62, 20, WrapText = "\"")]
        public string ZusatzinformationArt8;
        [FieldDescription(63, 210, WrapText = "\"")]
        public string ZusatzinformationInhalt8;
        [FieldDescription(64, 20, WrapText = "\"")]
        public string ZusatzinformationArt9;
        [FieldDescription(65, 210, WrapText = "\"")]
        public string ZusatzinformationInhalt9;
        [FieldDescription(66, 20, WrapText = "\"")]
        public string ZusatzinformationArt10;
        [FieldDescription(67, 210, WrapText = "\"")]
        public string ZusatzinformationInhalt10;
        [FieldDescription(68, 20, WrapText = "\"")]
        public string ZusatzinformationArt11;
        [FieldDescription(69, 210, WrapText = "\"")]
        public string ZusatzinformationInhalt11;
        [FieldDescription(70, 20, WrapText = "\"")]
        public string ZusatzinformationArt12;
        [FieldDescription(71, 210, WrapText = "\"")]
        public string ZusatzinformationInhalt12;
        [FieldDescription(72, 20, WrapText = "\"")]
        public string ZusatzinformationArt13;
        [FieldDescription(73, 210, WrapText = "\"")]
        public string ZusatzinformationInhalt13;
        [FieldDescription(74, 20, WrapText = "\"")]
        public string ZusatzinformationArt14;
        [FieldDescription(75, 210, WrapText = "\"")]
        public string ZusatzinformationInhalt14;
        [FieldDescription(76, 20, WrapText = "\"")]
        public string ZusatzinformationArt15;
        [FieldDescription(77, 210, WrapText = "\"")]
        public string ZusatzinformationInhalt15;
        [FieldDescription(78, 20, WrapText = "\"")]
        public string ZusatzinformationArt16;
        [FieldDescription(79, 210, WrapText = "\"")]
        public string ZusatzinformationInhalt16;
        [FieldDescription(80, 20, WrapText = "\"")]
        public string ZusatzinformationArt17;
        [FieldDescription(81, 210, WrapText = "\"")]
        public string ZusatzinformationInhalt17;
        [FieldDescription(82, 20, WrapText = "\"")]
        public string ZusatzinformationArt18;
        [FieldDescription(83, 210, WrapText = "\"")]
        public string ZusatzinformationInhalt18;
        [FieldDescription(84, 20, WrapText = "\"")]
        public string ZusatzinformationArt19;
        [FieldDescription(85, 210, WrapText = "\"")]
        public string ZusatzinformationInhalt19;
        [FieldDescription(86, 20, WrapText = "\"")]
        public string ZusatzinformationArt20;
        [FieldDescription(87, 210, WrapText = "\"")]
        public string ZusatzinformationInhalt20;
        [FieldDescription(88, 8)]
        public int? Stück;
        [FieldDescription(89, 11, Format = "f2")]
        public int? Gewicht;
        [FieldDescription(90, 2)]
        public int? Zahlweise;
        [FieldDescription(91, 10, WrapText = "\"")]
        public string Forderungsart;
        /// <summary>
        /// Only the four-digit year of this DateTime is written.
        /// </summary>
        [FieldDescription(92, 4, Format = "yyyy")]
        public DateTime? Veranlagungsjahr;
        /// <summary>
        /// Day, month and year are written, filling the 8 characters the field allows.
        /// </summary>
        [FieldDescription(93, 8, Format = "ddMMyyyy")]
        public DateTime? ZugeordneteFälligkeit;
        [FieldDescription(94, 1)]
        public int? Skontotyp;
        [FieldDescription(95, 30, WrapText = "\"")]
        public string Auftragsnummer;
        [FieldDescription(96, 2, WrapText = "\"")]
        public Buchungstypen? Buchungstyp;
        [FieldDescription(97, 2)]
        public int? UstSchlüsselAnzahlungen;
        /// <summary>
        /// Columns 97 to 101 repeat the tax key, L_L and EU rate columns for Anzahlungen, followed
        /// by ErlöskontoAnzahlungen with width 9 like Konto.
        /// </summary>
        [FieldDescription(98, 2, WrapText = "\"")]
        public string EUMitgliedstattAnzahlungen;
        [FieldDescription(99, 3)]
        public int? SachverhaltL_LAnzahlungen;
        [FieldDescription(100, 5, Format = "f2")]
        public float? EUSteuersatzAnzahlungen;
        [FieldDescription(101, 9)]
        public int? ErlöskontoAnzahlungen;
        [FieldDescription(102, 2, WrapText = "\"")]
        public string HerkunftKz;
        /// <summary>
        /// Readonly and never assigned in the class, so it stays null and only holds column 103's
        /// place between HerkunftKz and KostDatum.
        /// </summary>
        [FieldDescription(103, 36, WrapText = "\"")]
        public readonly string Leerfeld; //für spätere Kompatibilität
        /// <summary>
        /// KostDatum, PostensperreBis, Leistungsdatum and DatumZuordSteuerperiode use the full
        /// ddMMyyyy form of 8 characters, unlike Belegdatum.
        /// </summary>
        [FieldDescription(104, 8, Format = "ddMMyyyy")]
        public DateTime? KostDatum;
        [FieldDescription(105, 35, WrapText = "\"")]
        public string SepaMandatsreferenz;
        [FieldDescription(106, 1)]
        public int? Skontosperre;
        [FieldDescription(107, 76, WrapText = "\"")]
        public string Gesellschaftername;
        [FieldDescription(108, 4)]
        public int? Beteiligtennummer;
        [FieldDescription(109, 11, WrapText = "\"")]
        public string Identifikationsnummer;
        [FieldDescription(110, 20, WrapText = "\"")]
        public string Zeichnernummer;
        [FieldDescription(111, 8, Format = "ddMMyyyy")]
        public DateTime? PostensperreBis;
        [FieldDescription(112, 30, WrapText = "\"")]
        public string BezeichnungSoBilSachverhalt;
        [FieldDescription(113, 2)]
        public int? KennzeichenSoBilBuchung;
        /// <summary>
        /// The only non-nullable int column, so it holds 0 unless a caller sets it, while the int?
        /// columns around it start as null.
        /// </summary>
        [FieldDescription(114, 1)]
        public int Festschreibung;
        [FieldDescription(115, 8, Format = "ddMMyyyy")]
        public DateTime? Leistungsdatum;
        [FieldDescription(116, 8, Format = "ddMMyyyy")]
        public DateTime? DatumZuordSteuerperiode;
    }
}
