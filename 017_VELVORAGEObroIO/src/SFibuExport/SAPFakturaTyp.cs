/*
 * Describes one SAP booking line as data and computes the VAT values for such a line. SapBsType is
 * a flat list of 86 fields, each tagged with a FieldDescription holding a running index from 1 to
 * 86, a width and sometimes a .NET format string. Most of its fields are readonly with fixed
 * defaults, so callers can set only the writable amounts, dates, numbers and texts.
 * SapUmsatzsteuerWerte takes a net amount and a rate, looks up the tax key in a supplied table and
 * yields key, tax and gross amount, with an optional BGA recomputation.
 */
using VELVORA.GEObüro.Contracts.SFibu.IO;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VELVORA.GEObüro.IO.SFibuExport
{
    /// <summary>
    /// The class declares no constructor, so every readonly field keeps its initializer value; only
    /// the public non-readonly fields vary from one instance to the next.
    /// </summary>
    public class SapBsType 
    {
        [FieldDescription(1, 4)]
        public readonly string Verfahrenskennzeichen = "GEOB";

        [FieldDescription(2, 8)]
        public readonly string BenutzerName = string.Empty;

        [FieldDescription(3, 24)]
        public readonly string TerminalName = string.Empty;

        [FieldDescription(4, 4)]
        public readonly string Fallart = string.Empty;

        /// <summary>
        /// The year is read from the system clock when the instance is created, so objects created
        /// in different calendar years carry different values.
        /// </summary>
        [FieldDescription(5, 4)]
        public readonly string HaushaltsJahr = DateTime.Today.Year.ToString();

        [FieldDescription(6, 4)]
        public readonly string VeranlagungsJahr = string.Empty;

        [FieldDescription(7, 4)]
        public readonly string OrtsKennziffer = "1000";

        [FieldDescription(8, 2)]
        public readonly string KontenArtPersonenKonto = "07";                                               //Muss immer 07 sein bei Forderungen Grafik O

        /// <summary>
        /// The format 00000 zero-pads to the five-character width, so 42 becomes 00042.
        /// </summary>
        [FieldDescription(9, 5, Format = "00000")]
        public int EinAusgabeArt;

        /// <summary>
        /// The value is zero-padded to all ten characters, so 1234 becomes 0000001234.
        /// </summary>
        [FieldDescription(10, 10, Format = "0000000000")]
        public int Stammnummer;

        /// <summary>
        /// The slot is one character wide and has no format string, so only a single-digit value
        /// fills it exactly.
        /// </summary>
        [FieldDescription(11, 1)]
        public int PrüfzifferPersonenKonto;

        [FieldDescription(12, 6)]
        public readonly string ObjektNummer = string.Empty;

        [FieldDescription(13, 2)]
        public readonly string KontenArtSachKonto = string.Empty;                                           //immer leer

        [FieldDescription(14, 5)]
        public readonly string GliederungsZiffer = string.Empty;

        [FieldDescription(15, 6)]
        public readonly string Gruppierungsziffer = string.Empty;

        [FieldDescription(16, 4)]
        public readonly string Vorhaben = string.Empty;

        [FieldDescription(17, 3)]
        public readonly string Unterkonto = string.Empty;

        [FieldDescription(18, 1)]
        public readonly string PrüfzifferSachKonto = string.Empty;

        [FieldDescription(19, 6)]
        public readonly string Kostenstelle = string.Empty;

        /// <summary>
        /// The two-section format picks its pattern by sign and yields a sign, eleven integer
        /// digits, the culture's decimal separator and two decimals, 15 characters in all: 12.5
        /// becomes +00000000012.50 and -3 becomes -00000000003.00.
        /// </summary>
        [FieldDescription(20, 15, Format = "+00000000000.00;-00000000000.00")]
        public decimal Betrag;

        [FieldDescription(21, 15)]
        public readonly string BetragAbweichendErsteRate = string.Empty;

        [FieldDescription(22, 15)]
        public readonly string BetragAbweichendLetzteRate = string.Empty;

        [FieldDescription(23, 6)]
        public readonly string MehrwertSteuersatz = string.Empty;

        /// <summary>
        /// This field is nullable, so a NullValue is given for the case where no due date is set; a
        /// set date in dd.MM.yyyy is exactly ten characters.
        /// </summary>
        [FieldDescription(24, 10, Format = "dd.MM.yyyy", NullValue = "")]
        public DateTime? FälligkeitsDatum;

        [FieldDescription(25, 10)]
        public readonly string EndeDatum = string.Empty;

        /// <summary>
        /// The booking and invoice dates are not nullable, so if they are never assigned they hold
        /// DateTime.MinValue and are still formatted as dates.
        /// </summary>
        [FieldDescription(26, 10, Format = "dd.MM.yyyy")]
        public DateTime BuchungsDatum;

        [FieldDescription(27, 10, Format = "dd.MM.yyyy")]
        public DateTime RechnungsDatum;

        [FieldDescription(28, 10)]
        public readonly string ZahlungsDatum = string.Empty;

        [FieldDescription(29, 10)]
        public readonly string ValutaDatum = string.Empty;

        [FieldDescription(30, 2)]
        public readonly string AnzahlRatenBeiDauerAnordnungen = string.Empty;

        [FieldDescription(31, 2)]
        public readonly string ForderungsArtenSchlüssel = string.Empty; 

        [FieldDescription(32, 2)]
        public readonly string DauerAnordnungsSchlüssel = string.Empty;

        [FieldDescription(33, 2)]
        public readonly string Zahlweg = string.Empty;

        [FieldDescription(34, 1)]
        public readonly string ZahlungsArt = string.Empty;

        [FieldDescription(35, 2)]
        public readonly string KennzeichnungsSchlüssel = string.Empty;

        [FieldDescription(36, 2)]
        public readonly string StundungsSchlüssel = string.Empty;

        [FieldDescription(37, 2)]
        public readonly string NebenforderungsSchlüssel = string.Empty;

        // FI-Konto, falls Email-Lastschrift
        [FieldDescription(38, 2)]
        public readonly string HausbankNummerBeiLastschrifteinzug = string.Empty;

        [FieldDescription(39, 1)]
        public readonly string ZahlscheineDrucken = string.Empty;

        // P für Person, 
        // O für Organisation, 
        // W für Wohnungseigentumsgemeinschaft, 
        // G für geheim, 
        // 0: Umlagegeschuldnergrup- pe, 
        // R reserviert
        [FieldDescription(40, 1)]
        public string AnredeSchlüssel = string.Empty;

        //xml-check belegt!
        [FieldDescription(41, 1)]
        public readonly string LöschkennzeichenFürKennzeichnungen = string.Empty;

        //xml-check belegt!
        [FieldDescription(42, 1)]
        public readonly string SchlüsselMahnungNachnahme = string.Empty;

        [FieldDescription(43, 30)]
        public string MehrZweckFeld1 = string.Empty;

        [FieldDescription(44, 30)]
        public readonly string MehrZweckFeld2 = string.Empty;

        [FieldDescription(45, 50)]
        public readonly string BegründungTeil1 = string.Empty;

        [FieldDescription(46, 50)]
        public string BegründungTeil2 = string.Empty;

        [FieldDescription(47, 10)]
        public readonly string VollstreckungsAuftragsNummer = string.Empty;

        [FieldDescription(48, 6)]
        public readonly string AuftragsNummer = string.Empty;

        [FieldDescription(49, 8)]
        public readonly string LfdNummerBelegLesung = string.Empty;

        //zu bestimmen, ob SEPA verfahren bestimmte bankverbindung
        [FieldDescription(50, 10)]
        public int GeschäftsPartnerNummer;

        [FieldDescription(51, 5)]
        public readonly string BankverbindungsNummer = string.Empty;

        [FieldDescription(52, 45)]
        public readonly string Nachname = string.Empty;

        [FieldDescription(53, 45)]
        public readonly string NamensZusatz = string.Empty;

        [FieldDescription(54, 25)]
        public readonly string RufName = string.Empty;

        [FieldDescription(55, 25)]
        public readonly string Straße = string.Empty;

        [FieldDescription(56, 10)]
        public readonly string StraßenSchlüssel = string.Empty;

        [FieldDescription(57, 5)]
        public readonly string HausNummer1 = string.Empty;

        [FieldDescription(58, 5)]
        public readonly string HausNummer2 = string.Empty;

        [FieldDescription(59, 2)]
        public readonly string HausNummernZusatz1 = string.Empty;

        [FieldDescription(60, 2)]
        public readonly string HausNummernZusatz2 = string.Empty;

        [FieldDescription(61, 5)]
        public readonly string PostLeitZahl = string.Empty;

        [FieldDescription(62, 26)]
        public readonly string Ort = string.Empty;

        [FieldDescription(63, 8)]
        public readonly string BankLeitZahl = string.Empty;

        [FieldDescription(64, 14)]
        public readonly string KontoNummer = string.Empty;

        [FieldDescription(65, 10)]
        public readonly string PersonenNummerLastschriftBeauftragter = string.Empty;

        [FieldDescription(66, 5)]
        public readonly string BankVerbindungsNummerLB = string.Empty;

        [FieldDescription(67, 45)]
        public readonly string NachnameLB = string.Empty;

        [FieldDescription(68, 45)]
        public readonly string NamensZusatzLB = string.Empty;

        [FieldDescription(69, 25)]
        public readonly string RufNameLB = string.Empty;

        [FieldDescription(70, 25)]
        public readonly string StraßeLB = string.Empty;

        [FieldDescription(71, 10)]
        public readonly string StraßenSchlüsselLB = string.Empty;

        [FieldDescription(72, 5)]
        public readonly string HausNummer1LB = string.Empty;

        [FieldDescription(73, 5)]
        public readonly string HausNummer2LB = string.Empty;

        [FieldDescription(74, 2)]
        public readonly string HausNummernZusatz1LB = string.Empty;

        [FieldDescription(75, 2)]
        public readonly string HausNummernZusatz2LB = string.Empty;

        [FieldDescription(76, 5)]
        public readonly string PostLeitZahlLB = string.Empty;

        [FieldDescription(77, 26)]
        public readonly string OrtLB = string.Empty;

        [FieldDescription(78, 8)]
        public readonly string BankLeitZahlLB = string.Empty;

        [FieldDescription(79, 14)]
        public readonly string KontoNummerLB = string.Empty;

        /// <summary>
        /// The pattern ddMMyyhhmmss yields twelve digits for the twelve-character slot, and its
        /// value changes with every second of the timestamp.
        /// </summary>
        [FieldDescription(80, 12, Format = "ddMMyyhhmmss")]
        public DateTime EindeutigerSchlüssel;

        [FieldDescription(81, 10, Format = "0000000000")]
        public int SachKonto;

        /// <summary>
        /// KostenStelle is a writable ten-character string and is separate from the readonly
        /// six-character Kostenstelle at position 19, whose name differs only in case.
        /// </summary>
        [FieldDescription(82, 10)]
        public string KostenStelle = string.Empty;

        [FieldDescription(83, 15)]
        public readonly string PspElement = string.Empty;

        [FieldDescription(84, 2)]
        public string MwstKennZeichen = string.Empty;

        [FieldDescription(85, 4)]
        public readonly string HauptVorgang = string.Empty;                                      //neuer Vorerfassungsnr.

        [FieldDescription(86, 4)]
        public readonly string TeilVorgang = string.Empty; 
    }

    /// <summary>
    /// All results are computed in the constructor, and the private setters keep them fixed
    /// afterwards; a rate with no matching table row throws before any property is set.
    /// </summary>
    public class SapUmsatzsteuerWerte
    {
        public string UstKey { get; private set; }
        public decimal Umsatzsteuer { get; private set; }
        public decimal BruttoBetrag { get; private set; }

        public SapUmsatzsteuerWerte(float ustSatz, decimal betrag, bool hoheitlich, bool isUmsatzsteuerBGAAktiv, IEnumerable<IUstSatzSteuerkennzeichen> ustSteuerkennzeichenTabelle, bool hoheitlichesKonto = false)
        {
            // The lookup takes the first row whose rate equals ustSatz exactly as a float. For a
            // nonzero rate the row's Örf must also equal hoheitlich, while for rate 0 any
            // zero-rate row matches. If rows are duplicated, table order decides which one wins.
            var ustSteuerkennzeichen = ustSteuerkennzeichenTabelle
                    .FirstOrDefault(u => (u.Umsatzsteuer == ustSatz) && (ustSatz == 0 || u.Örf == hoheitlich));

            //sollten im USt-Satz Vorkommazeichen wie ".0" anstatt "0.0" auftreten wird eine Exception geworfen
            if(ustSteuerkennzeichen != null)
                this.UstKey = ustSteuerkennzeichen.Steuerkennzeichen;
            else
                throw new ApplicationException("Steuerschlüssel für " + ustSatz + " % USt. ist unbekannt");

            // The zero-rate branch returns early, so the BGA recomputation further down never
            // applies to 0 %.
            if (ustSatz == 0f)
            {
                // If either flag is set, the key is two spaces instead of the table key. The gross
                // amount equals the net amount and the tax is zero.
                UstKey = hoheitlich | hoheitlichesKonto ? "  " : ustSteuerkennzeichen.Steuerkennzeichen;
                BruttoBetrag = betrag;
                Umsatzsteuer = 0.0m;
                return;
            }
            else
            {
                UstKey = ustSteuerkennzeichen.Steuerkennzeichen;
                // The rate is turned into a fraction and cast to decimal, and the tax is rounded
                // to cents away from zero. For example, net 100.00 at 19 gives 19.00 and a gross
                // of 119.00, and net 12.50 at 7 gives 0.875, which rounds to 0.88, for a gross of
                // 13.38.
                Umsatzsteuer = Math.Round(betrag * (decimal)(ustSatz / 100f), 2, MidpointRounding.AwayFromZero);
                BruttoBetrag = betrag + Umsatzsteuer;
            }

            // This step must run after BruttoBetrag is set, because the recomputation derives the
            // tax from the gross amount.
            if (isUmsatzsteuerBGAAktiv)
            {
                SetUstForBGAAktiv(ustSatz);
            }
        }

        /// <summary>
        /// For 19 and 7 this replaces the key and the tax but keeps BruttoBetrag. Any other rate
        /// keeps the key and leaves ustSatzNetto at 0, which makes the factor 1 and the tax 0.
        /// </summary>
        private void SetUstForBGAAktiv(float ustSatz)
        {
            float ustSatzNetto = 0;

            // As a worked case, gross 119.00 at 19 uses 16.78: 119 × 100 / 116.78 ≈ 101.90101, so
            // the tax is 17.09899, which rounds to 17.10 under key A5. Gross 107.00 at 7 gives
            // 5.09912, which rounds to 5.10 under key A3.
            if (ustSatz == 19)
            {
                UstKey = "A5";
                ustSatzNetto = 16.78f;
            }
            else if (ustSatz == 7)
            {
                UstKey = "A3";
                ustSatzNetto = 5.004f;
            }

            // Math.Round with no mode uses banker's rounding here, unlike the away-from-zero
            // rounding in the constructor.
            Umsatzsteuer = Math.Round((this.BruttoBetrag - (this.BruttoBetrag * (decimal)(100d / (100d + ustSatzNetto)))), 2);
        }
    }
}
