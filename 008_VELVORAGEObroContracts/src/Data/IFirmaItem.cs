/*
 * Holds the master data of one Firma as a change-notifying data row. It declares text fields with
 * StringLength caps, numeric fields and an Aktiv flag.
 */
namespace VELVORA.GEObüro.Contracts.Data
{
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using VELVORA.Core.Contracts.Data;

    public interface IFirmaItem : IDataRow, INotifyPropertyChanged
    {
        int Id { get; }

        [StringLength(8)]
        string Kurzname { get; set; }

        [StringLength(50)]
        string Name { get; set; }

        /// <summary>
        /// A non-nullable int, so every Firma row carries an address id.
        /// </summary>
        int AdresseId { get; set; }

        [StringLength(12)]
        string Lizenzname { get; set; }

        /// <summary>
        /// Declared as long, like Angebotsnr, so these numbers are not limited to the int range.
        /// </summary>
        long Rechnungsnr { get; set; }

        [StringLength(20)]
        string Stammnummer { get; set; }

        long Angebotsnr { get; set; }

        /// <summary>
        /// Has no StringLength attribute, so no length limit is declared for this text.
        /// </summary>
        string DatevXml { get; set; }

        /// <summary>
        /// DTAUS Gläubiger Identifikationsnummer
        /// Format:
        /// 2 Zeichen Länderkennzeichen
        /// 2 Zeichen: Prüfziffer
        /// 3 Zeichen: Kennzeichen des Zahlungsdienstleisters
        /// max 27 Zeichen: Individuelle Identifikation
        /// </summary>
        [StringLength(18)]
        string GläubigerID { get; set; }

        /// <summary>
        /// Declared as short, so its range is -32768 to 32767.
        /// </summary>
        short BelegnrPräfix { get; set; }

        bool Aktiv { get; set; }
    }
}
