/*
 * Presents one read-only row of a receivables list. It combines references to the Vorgang,
 * Rechnung, Adresse, Auftrag and Firma with dates, amounts and age figures. Labels come from the
 * DataAnnotations Display attribute's Name rather than DisplayName, and members without one fall
 * back to their property name.
 */
namespace VELVORA.GEObüro.Contracts.Data
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using VELVORA.Core.Contracts.Data;

    public interface IForderungslisteItem : IDataRow, INotifyPropertyChanged
    {
        [Display(Name = "Vorgang")]
        int VorgangId { get; }

        [Display(Name = "Vorgangsart")]
        int VorgangsartId { get; }

        [Display(Name = "Dokument")]
        int DokumentId { get; }

        /// <summary>
        /// Carries no Display attribute, like Datum, Frist and Mahnstufe, so its label is the
        /// property name.
        /// </summary>
        string Art { get; }

        [Display(Name = "Rechnung")]
        int RechnungId { get; }

        DateTime Datum { get; }

        DateTime Frist { get; }

        [Display(Name = "Adresse")]
        int AdresseId { get; }

        [Display(Name = "Auftrag")]
        int AuftragId { get; }

        /// <summary>
        /// The only nullable id here; every other reference is a plain int and always holds a
        /// value.
        /// </summary>
        [Display(Name = "verantwortlicher Mitarbeiter")]
        int? MitarbeiterVerantwortlichId { get; }

        string Mahnstufe { get; }

        [Display(Name = "überschritten")]
        bool Überschritten { get; }

        /// <summary>
        /// Rechnungsbetrag, Betrag and Offen are decimal, which avoids the binary rounding errors
        /// of float.
        /// </summary>
        decimal Rechnungsbetrag { get; }

        decimal Betrag { get; }

        [Display(Name = "offen")]
        decimal Offen { get; }

        /// <summary>
        /// An int, so this percentage carries no fractional part.
        /// </summary>
        [Display(Name = "% offen")]
        int Prozent { get; }

        string Zahlstatus { get; }

        string Bemerkung { get; }

        [Display(Name = "Firma")]
        int FirmaId { get; }

        /// <summary>
        /// Given as text here and as a whole number of days in ForderungsalterTage below.
        /// </summary>
        string Forderungsalter { get; }

        [Display(Name = "Forderungsalter (Tage)")]
        int ForderungsalterTage { get; }
    }
}
