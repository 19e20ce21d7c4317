/*
 * Describes one read-only detail row for Grenztermine. Frist, Ende and Bemerkung are the only
 * members that can be set through this contract. It also exposes a method that yields a parent
 * Vorgang id.
 */
namespace VELVORA.GEObüro.Contracts.Data
{
    using System;
    using System.ComponentModel;
    using VELVORA.Core.Contracts.Data;
    using System.ComponentModel.DataAnnotations.Schema;

    public interface IGrenztermineDetailsItem : IDataRow, INotifyPropertyChanged
    {
        /// <summary>
        /// Nullable, so a detail row may have no Dokument.
        /// </summary>
        [DisplayName("Dokument")]
        [Column("#Dokument")]
        int? DokumentId { get; }

        [DisplayName("Status")]
        GrenztermineBeteiligteStatus BeteiligteStatus { get; }

        [DisplayName("Datum")]
        DateTime Datum { get; }

        [DisplayName("Vorgangsart")]
        [Column("#Vorgangsart")]
        int VorgangsartId { get; }

        [DisplayName("Adresse")]
        [Column("#Adresse")]
        int? AdresseId { get; }

        [DisplayName("Frist")]
        DateTime? Frist { get; set; }

        [DisplayName("Ende")]
        DateTime? Ende { get; set; }

        [DisplayName("Bemerkung")]
        string Bemerkung { get; set; }

        /// <summary>
        /// Has no DisplayName, so any attribute-based label falls back to the property name.
        /// </summary>
        string Zugestimmt { get; }

        /// <summary>
        /// A method rather than a property, so property-based binding and column generation do not
        /// pick it up.
        /// </summary>
        int GetVorgangÜbergeordnetId();
    }
}
