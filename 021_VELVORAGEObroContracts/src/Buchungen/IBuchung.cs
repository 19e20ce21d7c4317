/*
 * Sets out the terms for accounting export. Two enums pick the target bookkeeping format and the
 * accounting method, and BuchungsArt gives the kind of a booking. IBuchung describes one booking
 * line: its accounts, amounts, tax rate, dates, the invoice it belongs to, and several output
 * flags.
 */
using System;
using MultiLang;

namespace VELVORA.GEObüro.Contracts.Buchungen
{
    public enum FibuFormat
    {
        ASCII,
        Datev,
        EuroFIBU,
        Lexware
    }

    public enum FibuVerfahren
    {
        EinnahmenÜberschuss,
        Bilanzierung
    }

    /// <summary>
    /// GenericEnumConverter is attached so bindings and UI controls convert values through it.
    /// Values are explicit and not contiguous: Storno -3, Zahlung -1, Invalid 0, then 1 to 4, 11,
    /// 100 and 200. Stored or compared integers must keep exactly these numbers.
    /// </summary>
    [System.ComponentModel.TypeConverter(typeof(VELVORA.Core.ComponentModel.GenericEnumConverter))]
    public enum BuchungsArt
    {
        [System.ComponentModel.Description("Storno")]
        Storno = -3,
        [System.ComponentModel.Description("Zahlung")]
        Zahlung = -1,
        [System.ComponentModel.Description("Invalid")]
        Invalid = 0,
        [System.ComponentModel.Description("Erlös")]
        Erlös = 1,
        [System.ComponentModel.Description("Auslage")]
        Auslage = 2,
        [System.ComponentModel.Description("Umsatzsteuer")]
        Umsatzsteuer = 3,
        [System.ComponentModel.Description("Mahngebühr")]
        Mahngebühr = 4,
        [System.ComponentModel.Description("Aufwand")]
        Aufwand = 11,
        [System.ComponentModel.Description("Angerechnet")]
        Angerechnet = 100,
        [System.ComponentModel.Description("Ausgebucht")]
        Ausgebucht = 200
    }

    public interface IBuchung
    {
        string Belegnr { get; set; }
        /// <summary>
        /// Net Betrag and Brutto are both kept on the booking. Whether an export uses gross
        /// bookings is a separate switch, IBuchungsExportParameter.BruttoBuchungen.
        /// </summary>
        decimal Betrag { get; set; }
        decimal Brutto { get; set; }
        bool Buchen { get; }
        BuchungsArt Buchungsart { get; set; }
        string Buchungszeichen { get; }
        bool BuSchlüsselAusgeben { get; set; }
        bool BuSchlüsselAusgebenGegenKonto { get; set; }
        bool NichtAnDatevÜbergeben { get; set; }
        DateTime Datum { get; set; }
        /// <summary>
        /// Eingangsrechnung, Kostenstelle and StornierteRechnungsNummer are nullable, so consumers
        /// must handle a missing value for each.
        /// </summary>
        int? Eingangsrechnung { get; }
        int Gegenkonto { get; set; }
        bool IsGBBuchung { get; }
        bool IsStorno { get; }
        int Konto { get; set; }
        int? Kostenstelle { get; }
        string Name1 { get; }
        int RechnungsId { get; }
        string Rechnungsnr { get; }
        long? StornierteRechnungsNummer { get; }
        string Text { get; set; }
        /// <summary>
        /// UstSatz is a float here but a double in IRechnungsOptionen, so values passed between the
        /// two are converted.
        /// </summary>
        float UstSatz { get; set; }

        IBuchung Copy();
        void Swap();
        bool BuSchlüsselAusgebenAktiv();

        /// <summary>
        /// Leistungsdatum is nullable and comes with a separate LeistungsdatumAusgeben flag, so
        /// having a date and outputting it are two separate answers.
        /// </summary>
        DateTime? Leistungsdatum { get; }
        bool LeistungsdatumAusgeben { get; }

        bool IsSwapped { get; } 
    }
}
