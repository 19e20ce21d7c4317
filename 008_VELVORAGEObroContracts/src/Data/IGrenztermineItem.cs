/*
 * Describes an editable Grenztermine row with a status, three optional dates and optional
 * references. GemarkungsId and ID are read-only through this contract; every other member can be
 * set.
 */
namespace VELVORA.GEObüro.Contracts.Data
{
    using System;
    using System.ComponentModel;
    using VELVORA.Core.Contracts.Data;
    using System.ComponentModel.DataAnnotations.Schema;

    public interface IGrenztermineItem : IDataRow, INotifyPropertyChanged
    {
        [DisplayName("Status")]
        GrenztermineStatus Status { get; set; }

        /// <summary>
        /// Datum, Frist and Ende are all nullable here, so a row may carry no dates at all.
        /// </summary>
        [DisplayName("Datum")]
        DateTime? Datum { get; set; }

        [DisplayName("Frist")]
        DateTime? Frist { get; set; }

        [DisplayName("Ende")]
        DateTime? Ende { get; set; }

        [DisplayName("Auftrag")]
        [Column("#Auftrag")]
        int? AuftragId { get; set; }

        [DisplayName("Gemarkung")]
        [Column("#Gemarkung")]
        int? GemarkungsId { get; }

        [DisplayName("Ort")]
        string Ort { get; set; }

        /// <summary>
        /// An optional int reference; its Column attribute gives it a name different from the
        /// property name.
        /// </summary>
        [DisplayName("Öbvi")]
        [Column("#Mitarbeiter#VorOrtTermin")]
        int? Öbvi { get; set; }

        [DisplayName("Bearbeiter")]
        [Column("#Benutzer#Bearbeiter")]
        int? BearbeiterId { get; set; }

        [DisplayName("Vorgangsart")]
        [Column("#Vorgangsart")]
        int? VorgangsartId { get; set; }

        /// <summary>
        /// Has no DisplayName, so any label derived from attributes uses the bare property name.
        /// </summary>
        int ID { get; }
    }
}
